/*
 * Turns the object about its vertical axis each frame so its local -Z points at the current
 * target, and moves to the next array entry when that target has been destroyed.
 */
using UnityEngine;

public class LookAtTarget : MonoBehaviour {
    public Transform[] target;
    int index = 0;

	void Update () {
        if (!target[index])
            index = (index + 1) % target.Length;
        else
            transform.rotation = Quaternion.FromToRotation(-Vector3.forward, (new Vector3(target[index].position.x, transform.position.y, target[index].position.z) - transform.position).normalized);
	}

    void Awake()
    {
        // With no targets assigned, falls back to the object tagged Player.
        if (target.Length <= 0)
        {
            target = new Transform[1];
            target[0] = GameObject.FindGameObjectWithTag("Player").transform;
        }
    }
}

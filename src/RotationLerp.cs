/*
 * Eases the object toward a target on each lookTarget call: rotation slerps toward facing the
 * target by turnSpeed, and position lerps toward the target plus camOffset by targetMoveSpeed, so
 * a value of 0.5 covers half the remaining gap per call.
 */
using UnityEngine;

public class RotationLerp : MonoBehaviour {
	
	public float turnSpeed{get;set;}
	public Vector3 camOffset{get;set;}
	public float targetMoveSpeed{get;set;}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void lookTarget(Transform _lookTarget)
	{
		Quaternion targetRotation = Quaternion.LookRotation(_lookTarget.position - transform.position);
		transform.rotation = Quaternion.Slerp(transform.rotation,targetRotation,turnSpeed); 
		transform.position = Vector3.Lerp(transform.position,_lookTarget.position + camOffset,targetMoveSpeed); 
	}
}

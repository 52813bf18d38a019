using UnityEngine;

/// <summary>
/// Has no behaviour: Start, Update and lockControls are empty.
/// </summary>
public class LevelController : MonoBehaviour {
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void lockControls()
	{
	}
}

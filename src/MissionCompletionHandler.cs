/*
 * Watches for a level's win condition. Start runs the coroutine named Mission_ plus levelCounter;
 * Mission_1 and Mission_4 finish once every listed enemy is gone, and when trigger is set a
 * Player-tagged collider can finish the mission directly. MissionComplete shows an instruction and
 * switches LevelControl to Clear.
 */
using UnityEngine;
using System.Collections;

public class MissionCompletionHandler : MonoBehaviour 
{
	public Instruction inst;
	public GameObject[] Enemies;
	public bool trigger;
	public int levelCounter = 1;
	
	void Start () 
	{	
		// Starting the coroutine by name lets levelCounter choose the mission: a value of 4 runs
		// Mission_4.
		StartCoroutine("Mission_"+levelCounter);
	}
	
	public IEnumerator Mission_1()
	{
		bool keepRunning = true;
		while(keepRunning)
		{
			int count = 0;
			foreach(GameObject enemy in Enemies)
			{
				// Destroyed enemies compare as false, so only living ones are counted.
				if(enemy)
					count ++;
			}
			
			if(count <= 0)
				keepRunning = false;
			yield return new WaitForSeconds(0.1f);
		}
		MissionComplete();
	}
	
	public IEnumerator Mission_2()
	{
		yield return new WaitForSeconds(0.1f);
	}
	
	public IEnumerator Mission_3()
	{
		yield return new WaitForSeconds(0.1f);
	}
	
	public IEnumerator Mission_4()
	{
		bool keepRunning = true;
		while(keepRunning)
		{
			int count = 0;
			foreach(GameObject enemy in Enemies)
			{
				if(enemy)
					count ++;
			}
			
			if(count <= 0)
				keepRunning = false;
			yield return new WaitForSeconds(0.1f);
		}		
		MissionComplete();
	}
	
	public void MissionComplete()
	{
		GHQCommunication.instance.transform.parent.SendMessageUpwards("ShowInstruction",inst.instructionID,SendMessageOptions.DontRequireReceiver);
		// Passing through defaultStatus hides all dialogs and makes sure Clear differs from the
		// current status, so the same-status check never drops it.
		LevelControl.Instance.GameStatusChange(GameStatus.defaultStatus);
		LevelControl.Instance.GameStatusChange(GameStatus.Clear);
	}
	
	void OnTriggerEnter(Collider col)
	{
		if(col.tag == "Player" && trigger)
		{
			MissionComplete();
		}
	}
}//End of Class.

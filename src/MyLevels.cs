/*
 * Unlocks level buttons by hiding lock objects 0 through the stored level for the chosen mode, and
 * loads scene i plus mode when an unlocked button is pressed.
 */
using UnityEngine;

public class MyLevels : MonoBehaviour {

    public GameObject[] lockss;
	public int mode;

	// Use this for initialization
	void Start () 
    {
		if(PlayerPrefs.GetInt("DesertAndJungle")==1)
		{
			int currLevel = PlayerPrefs.GetInt("currentLevel");
			// The loop is inclusive, so a stored 2 unlocks indices 0, 1 and 2, and a missing key
			// reads as 0, which leaves the first level open.
			for(int i = 0; i <= currLevel; i ++)
			{
				lockss[i].SetActive(false);
			}
		}
		else if(PlayerPrefs.GetInt("DesertAndJungle")==2)
		{
			int currLevel = PlayerPrefs.GetInt("DesertcurrentLevel");
			for(int i = 0; i <= currLevel; i ++)
			{
				lockss[i].SetActive(false);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	public void LoadLevel(int i)
	{
		if(lockss[i].activeInHierarchy)
				return;
			Application.LoadLevel(i+mode);
	}
}

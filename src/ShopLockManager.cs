/*
 * Shows shop lock icons for weapons the player does not own while the game is paused, and scrolls
 * the shop list smoothly. Start finds the PlayerWeapons through the main camera's CameraKick when
 * none is assigned, and Update reads ownership from it on each paused frame.
 */
using UnityEngine;
using System.Collections;

public class ShopLockManager : MonoBehaviour {
    public GameObject[] locks;
    public PlayerWeapons pw;
    public UnityEngine.UI.Scrollbar sb;
	// Use this for initialization
	void Start () {
        if(pw == null)
        {
            pw = Camera.main.transform.GetComponent<CameraKick>().weaponObj.GetComponent<PlayerWeapons>();
        }
       
	}
	
	// Update is called once per frame
	void Update () {
        if(LevelControl.Instance.gameStatus == GameStatus.Pause)
        {
            // Locks 0 to 4 map to weaponOrder slots 1, 7, 4, 6 and 5; a lock is visible exactly
            // when that weapon's haveWeapon is false.
            locks[0].SetActive(!pw.weaponOrder[1].GetComponent<WeaponBehavior>().haveWeapon);
            locks[1].SetActive(!pw.weaponOrder[7].GetComponent<WeaponBehavior>().haveWeapon);
            locks[2].SetActive(!pw.weaponOrder[4].GetComponent<WeaponBehavior>().haveWeapon);
            locks[3].SetActive(!pw.weaponOrder[6].GetComponent<WeaponBehavior>().haveWeapon);
            locks[4].SetActive(!pw.weaponOrder[5].GetComponent<WeaponBehavior>().haveWeapon);
        }
	}

    public void Scroll(bool up){
        // Each press starts its own coroutine, so scrolls from repeated presses run side by side
        // and add up.
        StartCoroutine("scrollSlow",up);

    }
	/// <summary>
	/// Runs 101 steps of 0.01, one a frame, so it also runs while paused. Scrollbar value clamps to 0..1.
	/// </summary>
	IEnumerator scrollSlow(bool up)
    {
        float step = 0;
		while(step <= 100)
        {
            if(up)
            {
                sb.value += 0.01f;
            }
            else
            {
                sb.value -= 0.01f;
            }
            step++;
            yield return null;
        }  
    }
}

// Stand-in for the first-person player package: only the fields the scripts read.
using UnityEngine;

public class CameraKick : MonoBehaviour
{
	public GameObject weaponObj;
}

public class PlayerWeapons : MonoBehaviour
{
	public GameObject[] weaponOrder;
}

public class WeaponBehavior : MonoBehaviour
{
	public bool haveWeapon;
}

public class InputControl : MonoBehaviour
{
	public static bool lockControls;
}

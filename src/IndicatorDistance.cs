using UnityEngine;

public class IndicatorDistance : MonoBehaviour
{
	// True while the full map is shown. LevelControl sets it and clears it on a tap or Escape.
	public static bool isShowingMap;
}

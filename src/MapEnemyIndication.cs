/*
 * Moves a map indicator by the player's displacement since Start, with world X driving indicator X
 * and world Z driving indicator Y inverted, so a player who moves 3 units along +Z moves it down
 * 3.
 */
using UnityEngine;

public class MapEnemyIndication : MonoBehaviour
{
	public Transform player;
	public RectTransform playerIndicator;
	private Vector3 OriginalIndicatorPosition;
	private Vector3 OriginalPosition;
	
	private Vector3 offset = Vector3.zero;
	
	// Use this for initialization
	void Start () 
	{
		player = player ? player : GameObject.FindGameObjectWithTag("Player").transform;
		OriginalPosition = player.position;
		OriginalIndicatorPosition = playerIndicator.position;
	}
	
	// Update is called once per frame
	void Update () 
	{
		offset = player.position - OriginalPosition;
		print(offset);
		
		playerIndicator.position = new Vector3(OriginalIndicatorPosition.x + offset.x, OriginalIndicatorPosition.y - offset.z, OriginalIndicatorPosition.z);
	}
}

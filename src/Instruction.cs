/*
 * Holds one public integer, instructionID, and no behaviour of its own.
 */
using UnityEngine;

public class Instruction : MonoBehaviour
{
	public int instructionID;
}

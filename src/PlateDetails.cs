/*
 * Holds a plate's ID and flags; ResetPlate only marks it empty.
 */
using UnityEngine;

public class PlateDetails : MonoBehaviour
{
	public int ID;
	public bool isEmpty;
	public bool isUnlocked;

	void Start()
	{
	}

	public void ResetPlate()
	{
		isEmpty = true;
	}
}

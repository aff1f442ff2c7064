/*
 * Serializable data holders that describe levels and their customers, held by LevelHandler as an
 * inspector-editable array, plus a grouping of GameObjects.
 */
using System;
using UnityEngine;

[Serializable]
public class CustomerDetails
{
	public int customerID;
    public int noOfItems;
	public float waitTime;
	public float spawnTime;
	public int[] itemID;
}
[Serializable]
public class LevelDetailList
{
	public int levelNumber;
	public float completionTime;
	public int levelTarget;
	public CustomerDetails[] customerDetails;

}

public class LevelHandler : MonoBehaviour
{

	public LevelDetailList[] levelDetails;
}

[Serializable]
public class IngredientChunk
{
	public GameObject[] obj;
}

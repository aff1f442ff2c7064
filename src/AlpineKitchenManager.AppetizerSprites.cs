/*
 * Serializable containers grouping appetizer upgrade sprites and fryer idle/frying sprites with
 * their names.
 */
using UnityEngine;

[System.Serializable]
public class AppetizerUpgrade
{
	public Sprite[] sprite;
	public string spriteName;
	public Sprite[] spriteRaw;
}

[System.Serializable]
public class FryerImages
{
	public Sprite fryerIdle;
	public string fryerIdleSpriteName;
	public Sprite fryerFrying;
	public string fryerFryingSpriteName;
}

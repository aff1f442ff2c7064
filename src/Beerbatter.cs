/*
 * Serializable holder pairing beer batter sprite arrays with parallel name arrays.
 */
using UnityEngine;

[System.Serializable]
public class Beerbatter {
	public Sprite[] beerbatterSprite;
	public Sprite[] beerbatterSpriteWithCod;
	public string[] beerbatterSpriteName;
	public string[] beerbatterSpriteWithCodName;
}

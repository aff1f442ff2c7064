/*
 * Holds the ID, price, XP and prepared-item flag that PretzelOvenMaker writes onto each baked
 * pretzel.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProductDetails : MonoBehaviour {

	public int ID;
	public int price;
	public int XP;
	public bool isPreparedItem;
	public int[] ingredientsContains;
	public List<Sprite> ingredientsSprite;

	// Use this for initialization
	void Start () {
		
	}
	

}

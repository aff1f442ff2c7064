/*
 * Copies the name of the sprite shown on this GameObject into spriteName, checking a
 * SpriteRenderer before a UI Image, and can clear it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteBundle : MonoBehaviour {

	public string spriteName;
	
	public void OnGetSpriteName()
	{
		string sprName = null;
		// If neither component is present, spriteName keeps its previous value.
		if(GetComponent<SpriteRenderer>())
		{
			sprName = GetComponent<SpriteRenderer>().sprite.name;
		}
		else if(GetComponent<Image>())
		{
			sprName = GetComponent<Image>().sprite.name;
		}
		if(sprName != null)
		{
			this.spriteName = sprName;
		}
		
	}
	
	public void OnClearSpriteName()
	{
		this.spriteName = string.Empty;
	}
}

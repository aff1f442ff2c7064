/*
 * Plain data holder that pairs a sprite with a name; the constructor sets both, and either can be
 * replaced through its property.
 */
using UnityEngine;

public class SpriteAsset {
	private string spriteName;
	private Sprite spriteImage;

	public SpriteAsset(string spriteName, Sprite sprite) {
		this.spriteName = spriteName;
		this.spriteImage = sprite;
	}

	public string SpriteName
	{
		set 
		{
			spriteName = value;
		}
		get
		{
			return spriteName;
		}
	}

	public Sprite SpriteImage
	{
		set 
		{
			spriteImage = value;
		}
		get
		{
			return spriteImage;
		}
	}
}

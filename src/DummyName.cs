/*
 * Plain mutable holder for a name, score, texture and rank, which the constructor sets together
 * and get/set properties expose without validation.
 */
using UnityEngine;


public class DummyName
{
	private string name;
	private int score;
	private int rank;
	private Texture texture;
	
	public DummyName(string name,int score, Texture texture, int rank)
	{
		this.name = name;
		this.score = score;
		this.texture = texture;
		this.rank = rank;
	}
	public string Name {
		get {
			return this.name;
		}
		set {
			name = value;
		}
	}
	
	public int Score {
		get {
			return this.score;
		}
		set {
			score = value;
		}
	}
	
	
	public Texture Texture {
		get {
			return this.texture;
		}
		set {
			texture = value;
		}
	}
	
	public int Rank {
		get {
			return this.rank;
		}
		set {
			rank = value;
		}
	}
}

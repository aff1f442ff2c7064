/*
 * Holds one quest's serializable data: id and text, four-element arrays, progress against target,
 * and completion, claim and unlock flags.
 */
using System;

[Serializable]
public class Quest
{
	public int id;

	public string name;

	public string description;

	public int[] targetProgress = new int[4];

	public int[] gc = new int[4];

	public int[] pc = new int[4];

	public int[] pc1 = new int[4];

	public int currentProgress;

	public int cheatValue;

	public bool isCompleted;

	public bool isClaimed;

	public bool isUnlocked;
}

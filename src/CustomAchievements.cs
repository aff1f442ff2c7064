/*
 * Serializable record of one achievement: its text, rewards, target, progress, and unlock and
 * claim flags.
 */
using UnityEngine;

[System.Serializable]
public class CustomAchievements
{
	public CustomAchievementsIDs achievementsIDs;

	public string title;
	public string description;

	public int xp;
	public int coins;

	public int targetProgress;
	public int cheatValue;

	public bool isUnlocked;
	public bool isClaimed;

    public int currentProgress;
}

/*
 * Holds one achievement's platform ID, XP, normal and cheat-mode goals, and its unlocked and
 * reported flags.
 */
using System;
using UnityEngine;

[Serializable]
public class GPAchievement
{
	public GPAchievementID achievementType;

	public string achievementID;

	public int xp;

	public int targetProgress;

	public int cheatValue;

	public bool isUnlocked;

	public bool isReported;
}

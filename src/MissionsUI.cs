/*
 * Serializable array of mission row references, one MissionsUIItems per row.
 */
using System;

[Serializable]
public class MissionsUI
{
	public MissionsUIItems[] missionUIItems;
}

using UnityEngine;

/// <summary>
/// Sits on an achievement or mission row prefab and holds the row's slots; the screens copy them
/// out after instantiating the row and set its index in id. Its claim button calls OnClickClaim.
/// </summary>
public class UIForAchievement : MonoBehaviour
{
	public AchievementUI achievementUI;

	/// <summary>
	/// The row's claim button: on the missions tab it claims the current city's mission of the
	/// row's id, otherwise the achievement of that id; the reward flies from the row's texts.
	/// </summary>
	public void OnClickClaim()
	{
		if (Global.newScreenTab == "MissionsTab")
		{
			MissionSystemManager.instance.ClaimMissionReward(achievementUI.id, achievementUI.rewardText.transform, achievementUI.xpText.transform);
		}
		else
		{
			CustomAchievementsManager.instance.ClaimAchievements(achievementUI.id, achievementUI.rewardText.transform, achievementUI.xpText.transform);
		}
	}
}

using UnityEngine;

/// <summary>
/// Sits on an achievement or mission row prefab and holds the row's slots; the screens copy them
/// out after instantiating the row and set its index in id.
/// </summary>
public class UIForAchievement : MonoBehaviour
{
	public AchievementUI achievementUI;
}

using UnityEngine;

/// <summary>
/// Looks of a customer figure that quests and achievements count.
/// </summary>
public class CustomerCharacterstics : MonoBehaviour
{
	public bool isKid;
	public bool isWearingGlasses;
}

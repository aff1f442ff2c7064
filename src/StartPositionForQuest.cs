/*
 * Serializable holder for a single coin start transform, used for quests.
 */
using UnityEngine;

[System.Serializable]
public class StartPositionForQuest
{
    public Transform coin;
}

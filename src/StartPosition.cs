/*
 * Serializable pair of transforms marking the coin and XP start points.
 */
using UnityEngine;

[System.Serializable]
public class StartPosition
{
    public Transform coin;
    public Transform xp;
}

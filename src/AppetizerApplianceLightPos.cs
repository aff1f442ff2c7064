/*
 * Serializable pair of red and green light transforms for an appetizer appliance.
 */
using UnityEngine;

[System.Serializable]
public class AppetizerApplianceLightPos
{
    public Transform redLight;
    public Transform greenLight;
}

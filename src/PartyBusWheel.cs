/*
 * A serializable pair of GameObject references for a front and back wheel.
 */
using System;
using UnityEngine;

[Serializable]
public class PartyBusWheel
{
    public GameObject frontWheel;
    public GameObject backWheel;
}

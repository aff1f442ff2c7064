/*
 * Marks a dispenser with an ID and a ready flag that starts false.
 */
using UnityEngine;

public class DispenserDetails : MonoBehaviour
{
    public int ID;
    public bool isready = false;
}

using UnityEngine;

/// <summary>
/// Values carried by a spawned coin: its amount, the place it came from, and the XP it grants.
/// </summary>
public class CoinValue : MonoBehaviour
{
    public int amount;
    public int placeID;
    public int XP;
    // Use this for initialization
    void Start ()
    {
        
    }
}

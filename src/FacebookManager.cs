/*
 * Plain data holders: PlayerFbData keeps one player's profile and progress values, and FbFriendUI
 * groups profile picture slots and name labels for display.
 */
using UnityEngine;
using Facebook.Unity;
using UnityEngine.UI;
using System;

public class PlayerFbData {

    public string id;
    public string firstName;
    public string lastName;
    public string profilePicUrl;

    public int levelReached = 0;
    public int playerLevel;
    public int totalStarsEarned = 0;

    public string cityID;

}

[Serializable]
public class FbFriendUI
{
    public GameObject picParent;
    public RawImage[] profilePics;

    public Text[] name;
}

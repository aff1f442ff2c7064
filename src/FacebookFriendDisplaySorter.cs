/*
 * Arranges friend portraits in groups of three. A tap on a portrait spreads the three portraits of
 * its group side by side over a background and shows their labels, and a second tap or Close puts
 * them back. Start saves each portrait's local position, and both the spread and the reset work
 * from those saved positions. OnTapFbFriendPicture and ReSet share the isSort flag and the active
 * count from the last tap, so ReSet depends on a tap having run first.
 */
using UnityEngine;

public class FacebookFriendDisplaySorter : MonoBehaviour
{
    private static FacebookFriendDisplaySorter _instance;

    public Transform[] fbFriends;
    public Transform[] fbFriendBgLabel;

    public float offset;
    [HideInInspector]
    public int currentIndex;

    private Vector3[] startPos;
    public GameObject bgImg;

    /// <summary>
    /// True while a group is spread out; each tap flips it, because a tap on a spread group calls
    /// ReSet instead of spreading again.
    /// </summary>
    public bool isSort;

    int prevIndex;

    int numberOfFriendsActive;

    /// <summary>
    /// Group size: indexes form the groups 0–2, 3–5 and so on, so fbFriends and fbFriendBgLabel
    /// need an entry for every slot of any group that can be tapped.
    /// </summary>
    int maxFriendsToDisplay = 3;

    /// <summary>
    /// Returns the instance stored in Awake, or searches the scene once if none has been stored
    /// yet.
    /// </summary>
    public static FacebookFriendDisplaySorter instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<FacebookFriendDisplaySorter>();
            }
            return _instance;
        }
    }

    void Awake()
    {

        if (_instance == null)
        {
            _instance = this;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Holds one saved position per portrait, indexed like fbFriends; taps and ReSet read it,
        // so Start must run before any tap.
        startPos = new Vector3[fbFriends.Length];

        for (int i = 0; i < fbFriends.Length; i++)
        {
            startPos[i] = fbFriends[i].localPosition;

            if (MenuSystem.instance.CurrentStateID == StateID.LevelSelectionState)
            {
                startPos[i] = new Vector3(startPos[i].x, startPos[i].y, startPos[i].z);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnTapFbFriendPicture(int index)
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);

        currentIndex = index;

        // Every portrait goes back to its saved spot and every label is hidden first, so at most
        // the tapped group ends up spread.
        for (int i = 0; i < fbFriends.Length; i++)
        {
            fbFriendBgLabel[i].gameObject.SetActive(false);
            fbFriends[i].localPosition = startPos[i];
        }

        // Integer division rounds down to the group start. For example, index 4 gives 4 / 3 * 3 =
        // 3, so slots 3, 4 and 5 are handled.
        int firstFriendIndex = index / maxFriendsToDisplay * maxFriendsToDisplay;

        // Inactive portraits in the group are left out of the count; the layout below is chosen
        // from this number, and ReSet reuses it.
        numberOfFriendsActive = 0;
        for (int i = firstFriendIndex; i < firstFriendIndex + maxFriendsToDisplay; i++)
        {
            if (fbFriends[i].gameObject.activeSelf)
                ++numberOfFriendsActive;
        }

        if (!isSort)
        {
            isSort = true;
            bgImg.SetActive(true);
            // count steps through -1, 0 and 1 across the group and sets each portrait's horizontal
            // shift.
            int count = -1;
            for (int i = firstFriendIndex; i < firstFriendIndex + maxFriendsToDisplay; i++)
            {

                if (numberOfFriendsActive > 1)
                {
                    switch (numberOfFriendsActive)
                    {
                        // With three active portraits the shift is offset * count + 20, which
                        // gives -offset + 20, 20 and offset + 20 from the saved x. In the city
                        // selection state the portraits also rise by 15.
                        case 3:

                            if (MenuSystem.instance.CurrentStateID == StateID.CitySelectionState)
                            {
                                fbFriends[i].localPosition = new Vector3(fbFriends[i].localPosition.x + offset * count + 20f, fbFriends[i].localPosition.y + 15, fbFriends[i].localPosition.z);
                                // Only the z angle changes in effect: it is set to 0, which
                                // removes the tilt that ReSet applies.
                                fbFriends[i].eulerAngles = new Vector3(fbFriends[i].localRotation.x, fbFriends[i].localRotation.y, 0);
                            }
                            else
                            {
                                fbFriends[i].localPosition = new Vector3(fbFriends[i].localPosition.x + offset * count + 20f, fbFriends[i].localPosition.y, fbFriends[i].localPosition.z);
                                fbFriends[i].eulerAngles = new Vector3(fbFriends[i].localRotation.x, fbFriends[i].localRotation.y, 0);
                            }
                            break;
                        case 2:
                            // With two active portraits, count would reach 1 on the third slot and
                            // is set back to -1. The shifts x - offset * count therefore come out
                            // as +offset, 0 and +offset.
                            if (count == 1)
                                count = -1;
                            if (MenuSystem.instance.CurrentStateID == StateID.CitySelectionState)
                            {
                                fbFriends[i].localPosition = new Vector3(fbFriends[i].localPosition.x - offset * count, fbFriends[i].localPosition.y + 15, fbFriends[i].localPosition.z);
                                fbFriends[i].eulerAngles = new Vector3(fbFriends[i].localRotation.x, fbFriends[i].localRotation.y, 0);
                            }
                            else
                            {
                                fbFriends[i].localPosition = new Vector3(fbFriends[i].localPosition.x - offset * count, fbFriends[i].localPosition.y, fbFriends[i].localPosition.z);
                                fbFriends[i].eulerAngles = new Vector3(fbFriends[i].localRotation.x, fbFriends[i].localRotation.y, 0);
                            }
                            break;
                    }
                }
                // All three labels of the group are shown whether or not their portrait is active.
                // With only one active portrait, no portrait moves.
                fbFriendBgLabel[i].gameObject.SetActive(true);
                count = count + 1;
            }
        }
        else
        {
            ReSet(currentIndex);
        }
    }

    public void ReSet(int index)
    {
        int firstFriendIndex = index / maxFriendsToDisplay * maxFriendsToDisplay;

        // The tilt factor runs 2, 1, 0 and is multiplied by 5, which gives z angles of 10, 5 and 0
        // degrees across the group.
        int eularCount = 2;

        for (int i = firstFriendIndex; i < firstFriendIndex + maxFriendsToDisplay; i++)
        {
            fbFriendBgLabel[i].gameObject.SetActive(false);
            // Positions and tilts change only when the last tap counted more than one active
            // portrait; labels are hidden in every case.
            if (numberOfFriendsActive > 1)
            {
                fbFriends[i].localPosition = startPos[i];
                fbFriends[i].eulerAngles = new Vector3(fbFriends[i].localRotation.x, fbFriends[i].localRotation.y, fbFriends[i].localRotation.z + eularCount * 5);
                eularCount = eularCount - 1;
            }
        }


        isSort = false;
    }


    public void Close()
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);

        ReSet(currentIndex);
        // Close also hides the background, which ReSet by itself leaves as it is.
        bgImg.SetActive(false);
    }


}

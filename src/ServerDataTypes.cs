using UnityEngine.UI;

/// <summary>
/// Server-side player data records.
/// </summary>
public class ServerData
{
    /// <summary>
    /// The A/B bucket the server put the player in.
    /// </summary>
    [System.Serializable]
    public class BucketDetail
    {
        public string bucketID;
    }
}

/// <summary>
/// One side (device or cloud) of the save-conflict popup: the totals and their bars.
/// </summary>
[System.Serializable]
public class ResetData
{
    public Image parentBg;
    public Text coins;
    public Text gems;
    public Text xp;
    public Image coinsImage;
    public Image gemsImage;
    public Image xpImage;
    public Image coinsProgressBar;
    public Image gemsProgressBar;
    public Image xpProgressBar;
}

/// <summary>
/// The tips shown at random on the loading screens.
/// </summary>
[System.Serializable]
public class LoadingTextData
{
    public string[] Tips;
}

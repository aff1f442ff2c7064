/// <summary>
/// Firebase state shared with analytics and support mails. Nothing here starts Firebase, so it stays
/// uninitialised with no messaging token.
/// </summary>
public static class FirebaseAnalyticsEvents
{
    public static bool isFirebaseInitialized;
    public static string FirebaseToken = string.Empty;
}

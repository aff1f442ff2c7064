/// <summary>
/// Firebase state shared with analytics and support mails. The Firebase stand-in needs no start, so
/// it is initialised from the launch on; it gives no messaging token.
/// </summary>
public static class FirebaseAnalyticsEvents
{
    public static bool isFirebaseInitialized = true;
    public static string FirebaseToken = string.Empty;
}

public class GameConstants
{
    // Whether the last fallback ad on the rewarded screen was a Unity video.
    public static bool videoAdShown;
}

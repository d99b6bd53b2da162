// Stand-in for the Supersonic rewarded-video ad SDK: not the SDK, and no ad service is reached.
// It reports a video available unless told otherwise, and "shows" one by raising its events at once.
using System;

public class Supersonic
{
    public static readonly Supersonic Agent = new Supersonic();

    /// <summary>Whether the service has a video ready; a test may say otherwise.</summary>
    public bool VideoAvailable = true;

    public bool isRewardedVideoAvailable()
    {
        return VideoAvailable;
    }

    public void showRewardedVideo(string placementName)
    {
        Console.WriteLine("Rewarded video shown (stand-in): " + placementName);
        SupersonicEvents.ShowRewardedVideo(new SupersonicPlacement(placementName));
    }
}

public static class SupersonicEvents
{
    public static event Action onRewardedVideoInitSuccessEvent;
    public static event Action<SupersonicError> onRewardedVideoInitFailEvent;
    public static event Action onRewardedVideoAdOpenedEvent;
    public static event Action<SupersonicPlacement> onRewardedVideoAdRewardedEvent;
    public static event Action onRewardedVideoAdClosedEvent;
    public static event Action<bool> onVideoAvailabilityChangedEvent;
    public static event Action onVideoStartEvent;
    public static event Action onVideoEndEvent;

    internal static void ShowRewardedVideo(SupersonicPlacement placement)
    {
        onRewardedVideoAdOpenedEvent?.Invoke();
        onRewardedVideoAdRewardedEvent?.Invoke(placement);
        onRewardedVideoAdClosedEvent?.Invoke();
    }
}

public class SupersonicError
{
}

public class SupersonicPlacement
{
    public readonly string PlacementName;

    public SupersonicPlacement(string placementName)
    {
        PlacementName = placementName;
    }
}

// Stand-in for the analytics service, which is not rebuilt: the event is only logged.
using UnityEngine;

public static class MediatorUnityAnalytics
{
    public static void ShowRewardedVideo() => Debug.Log("Analytics: rewarded video shown");
}

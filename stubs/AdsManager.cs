// Stand-in for the ad service, which is not rebuilt: a rewarded video is reported as watched to the end.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;

    public delegate void RewardedVideoDelegate();

    void Awake() => Instance = this;

    public void ShowRewardedVideo(RewardedVideoDelegate callback) => callback();
}

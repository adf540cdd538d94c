// Stand-in: the ad service's placements (the ad SDK is not served here).
public enum InterstitialAdType
{
    main,
}

public enum AwardAdType
{
    shop,
}

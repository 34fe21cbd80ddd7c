/*
 * Holds compile-time strings that identify iOS ad placements: publisher, media and spot IDs for
 * one ad network's banner and interstitial, and unit IDs for another network's banner and
 * interstitial. Because they are const, each value is copied into referencing code at compile
 * time.
 */
using UnityEngine;

public class Const : MonoBehaviour {

    //imobile banner ID
    public const string IMOBILE_IOS_BANNER_PID = "YOUR_IMOBILE_PUBLISHER_ID";
    public const string IMOBILE_IOS_BANNER_MID = "YOUR_IMOBILE_MEDIA_ID";
    public const string IMOBILE_IOS_BANNER_SID = "YOUR_IMOBILE_BANNER_SPOT_ID";

    //imobile interstitial ID
    public const string IMOBILE_IOS_INTERSTITIAL_PID = "YOUR_IMOBILE_PUBLISHER_ID";
    public const string IMOBILE_IOS_INTERSTITIAL_MID = "YOUR_IMOBILE_MEDIA_ID";
    public const string IMOBILE_IOS_INTERSTITIAL_SID = "YOUR_IMOBILE_INTERSTITIAL_SPOT_ID";


	//admob banner ID
    public const string ADMOB_IOS_BANNER_ID = "YOUR_ADMOB_BANNER_UNIT_ID";

	//admob interstitial ID
    public const string ADMOB_IOS_INTER_ID = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";


}

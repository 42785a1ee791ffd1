// The ad ids are placeholders: the real ones belong to the publisher's ad accounts.
public class UtilityClass {

	public static string android_UnityID = "UNITY_ADS_GAME_ID";
	public static string android_Interstitial_ID = "ADMOB_ANDROID_INTERSTITIAL_ID";
	public static string IOS_Interstitial_ID = "ADMOB_IOS_INTERSTITIAL_ID";
}

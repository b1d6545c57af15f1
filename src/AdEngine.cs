/*
 * Wraps Google Mobile Ads banner and interstitial ads behind static calls, with one AdStruct slot
 * per AdType, indexed by the enum value. Initialize builds the slots and one shared AdRequest that
 * every load reuses. The load, show, hide and destroy calls return early unless IsInitialized is
 * set. The load calls attach the slot's handlers, which record the load state and, on failure or
 * close, destroy the ad object and replace it with a fresh one.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdEngine {
	/// <summary>
	/// AD_TYPE_COUNT is not a slot: it sizes the myAd array, so a new type must go before it and
	/// have its slot built in Initialize.
	/// </summary>
	public enum AdType {BANNER_GAME_OVER=0, INTERSTITIAL_GAME_OVER, AD_TYPE_COUNT};

	/***** BEGIN DEFINE AD UNIT ID FOR ANDROID *****/
	private static string adUnitID_Banner_GameOver = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	private static string adUnitID_Interstitial_GameOver = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";
	/***** END DEFINE AD UNIT ID FOR ANDROID *****/

	/***** BEGIN DEFINE AD STRUCT *****/
	private class AdStruct {
		public BannerView bannerView;
		public InterstitialAd interstitial;

		public bool isLoaded;
		public bool requestOk;
		/// <summary>
		/// True after the interstitial closes, fails to load or cannot be shown; false only between
		/// a successful Show and its close.
		/// </summary>
		public bool isClosed;

		/// <summary>
		/// An interstitial serves one ad: once destroyed it is replaced by a new one for the next
		/// load.
		/// </summary>
		public void HandleInterstitialClosed(object sender, System.EventArgs args) {
			isLoaded = false;
			requestOk = false;
			interstitial.Destroy();
			interstitial = new InterstitialAd (adUnitID_Interstitial_GameOver);
			isClosed = true;
			Debug.Log ("+++++HandleInterstitialClosed+++++");
		}

		/// <summary>
		/// Also marks the slot closed, so CheckAdInterstitialIsClosed reports true after a failed
		/// load just as it does after a close.
		/// </summary>
		public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
			isLoaded = false;
			requestOk = false;
			isClosed = true;

			Debug.Log ("+++++HandleInterstitialFailedToLoad+++++");

			interstitial.Destroy();
			interstitial = new InterstitialAd (adUnitID_Interstitial_GameOver);
		}

		public void HandleBannerLoaded(object sender, System.EventArgs args) {
			isLoaded = true;
			requestOk = true;

			Debug.Log ("+++++HandleBannerLoaded+++++");
		}

		/// <summary>
		/// The replacement BannerView has no handlers; LoadAdBanner attaches them again on the next
		/// load.
		/// </summary>
		public void HandleBannerFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
			isLoaded = false;
			requestOk = false;

			Debug.Log ("+++++HandleBannerFailedToLoad+++++");

			bannerView.Destroy();
			bannerView = new BannerView (adUnitID_Banner_GameOver, AdSize.Banner, AdPosition.Bottom);
		}
	};
	/***** END DEFINE AD STRUCT *****/

	private static AdStruct[] myAd;
	private static AdRequest adRequest;

	public static bool HasAd {
		get; set;
	}

	public static bool IsInitialized {
		get; set;
	}

	/// <summary>
	/// Must run before any other call, because myAd is null until then; running it again replaces
	/// every slot and drops its flags.
	/// </summary>
	public static void Initialize() {
		//Bypass, for now only 2 ad
		myAd = new AdStruct[(int)AdType.AD_TYPE_COUNT];

		myAd[(int)AdType.BANNER_GAME_OVER] = new AdStruct ();
		myAd [(int)AdType.BANNER_GAME_OVER].bannerView = new BannerView (adUnitID_Banner_GameOver, AdSize.Banner, AdPosition.Bottom);

		myAd [(int)AdType.INTERSTITIAL_GAME_OVER] = new AdStruct ();
		myAd [(int)AdType.INTERSTITIAL_GAME_OVER].interstitial = new InterstitialAd (adUnitID_Interstitial_GameOver);

		adRequest = RequestAd ();

		IsInitialized = true;
	}

	/// <summary>
	/// Only clears the flag; the ad objects stay as they are, and Initialize would rebuild them.
	/// </summary>
	public static void DisableAds() {
		IsInitialized = false;
	}

	public static void LoadAdInterstitial(AdType type) {
		if (!IsInitialized) {
			return;
		}

		if (!SocialPlatform.CheckInternet ()) {
			return;
		}
		
		// An interstitial that is already ready is not requested again.
		if (myAd [(int)type].interstitial.IsLoaded ()) {
			return;
		}

		Debug.Log ("+++++LoadAdInterstitial+++++");

		// Each handler is taken off before it is added, so a second load without a close adds
		// none twice.
		myAd[(int)type].interstitial.AdClosed -= myAd[(int)type].HandleInterstitialClosed;
		myAd[(int)type].interstitial.AdClosed += myAd[(int)type].HandleInterstitialClosed;
		myAd [(int)type].interstitial.AdFailedToLoad -= myAd [(int)type].HandleInterstitialFailedToLoad;
		myAd [(int)type].interstitial.AdFailedToLoad += myAd [(int)type].HandleInterstitialFailedToLoad;

		myAd [(int)type].interstitial.LoadAd (adRequest);
	}

	public static void DestroyAdInterstitial(AdType type) {
		if (!IsInitialized) {
			return;
		}

		if (myAd [(int)type].interstitial.IsLoaded ()) {
			Debug.Log ("+++++DestroyAdInterstitial+++++");
			
			myAd [(int)type].interstitial.Destroy ();
		}
	}

	public static void ShowAdInterstitial(AdType type) {
		if (!IsInitialized) {
			return;
		}

		if (!SocialPlatform.CheckInternet ()) {
			// With no connection the slot counts as closed, so CheckAdInterstitialIsClosed does
			// not report an ad as still pending.
			myAd[(int)type].isClosed = true;
			return;
		}

		if (myAd [(int)type].interstitial.IsLoaded ()) {
			myAd[(int)type].interstitial.Show();
			myAd[(int)type].isClosed = false;
			Debug.Log("+++++ShowAdInterstitial+++++");
		}
		else {
			myAd[(int)type].isClosed = true;
			Debug.Log("+++++ShowAdInterstitial: Ad not loaded+++++");
		}
	}

	/// <summary>
	/// Reads myAd without checking IsInitialized, so Initialize must have run first.
	/// </summary>
	public static bool CheckAdInterstitialIsLoaded(AdType type) {
		return myAd [(int)type].interstitial.IsLoaded ();
	}

	public static bool CheckAdInterstitialIsClosed(AdType type) {
		return myAd [(int)type].isClosed;
	}

	public static void ShowAdBanner(AdType type) {
		if (!IsInitialized) {
			return;
		}

		if (!SocialPlatform.CheckInternet ()) {
			return;
		}

		//If Not Loaded
		if (!myAd [(int)type].isLoaded) {
			// Passing false hides the banner just after requesting it, and the Show below makes it
			// visible again. isLoaded is set only later by HandleBannerLoaded, so Show acts on a
			// banner that is still loading.
			LoadAdBanner(type,false);
		}

		Debug.Log ("+++++ShowAdBanner+++++");

		myAd [(int)type].bannerView.Show ();
	}

	public static void LoadAdBanner(AdType type, bool show) {
		if (!IsInitialized) {
			return;
		}

		if (!SocialPlatform.CheckInternet ()) {
			return;
		}

		Debug.Log ("+++++LoadAdBanner+++++");
		
		myAd [(int)type].bannerView.AdLoaded -= myAd [(int)type].HandleBannerLoaded;
		myAd [(int)type].bannerView.AdLoaded += myAd [(int)type].HandleBannerLoaded;
		myAd [(int)type].bannerView.AdFailedToLoad -= myAd[(int)type].HandleBannerFailedToLoad;
		myAd [(int)type].bannerView.AdFailedToLoad += myAd[(int)type].HandleBannerFailedToLoad;

		myAd [(int)type].bannerView.LoadAd (adRequest);

		//Check if afterwards hide
		if (!show) {
			// Runs right after the request is made, before the load result arrives.
			myAd [(int)type].bannerView.Hide ();
		}
	}

	public static void DestroyAdBanner(AdType type) {
		if (!IsInitialized) {
			return;
		}

		myAd [(int)type].bannerView.Destroy ();
		// The fresh view keeps later calls from using a destroyed object; its handlers come back
		// only through LoadAdBanner.
		myAd [(int)type].bannerView = new BannerView (adUnitID_Banner_GameOver, AdSize.Banner, AdPosition.Bottom);
		Debug.Log ("+++++DestroyAdBanner+++++");
	}

	public static void HideAdBanner(AdType type) {
		if (!IsInitialized) {
			return;
		}

		// Nothing is hidden until HandleBannerLoaded has marked the banner loaded.
		if (!myAd [(int)type].isLoaded) {
			return;
		}
		
		myAd [(int)type].bannerView.Hide ();
	}

	private static AdRequest RequestAd() {
		// Also stores the result in the static field, and tags the request with the test device id
		// "SIMULATOR".
		adRequest = new AdRequest.Builder ().AddTestDevice ("SIMULATOR").Build ();
		return adRequest;
	}
}

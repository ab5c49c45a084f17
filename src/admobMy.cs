/*
 * Keeps one persistent Google Mobile Ads interstitial object across scene loads. Duplicate copies
 * destroy themselves, and the surviving one initializes the SDK and requests an ad.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class admobMy : MonoBehaviour {

	private const string m_gameOverAD = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

	private InterstitialAd m_ad;
	bool m_loadShowStart;

	// Use this for initialization
	void Start () {
		if( FindObjectsOfType( GetType()).Length > 1 )
		{
			Destroy( gameObject );
			return;
		}
		DontDestroyOnLoad( this );
		startAdMob ();
	}

	void startAdMob () {
		Initialize ();
		AdRequest request = new AdRequest.Builder().Build();
		m_ad.LoadAd(request);

		// This check runs right after the request is issued, and another Load follows either way.
		if (m_ad.IsLoaded ()) {
			m_ad.Show();
		}
		Load ();
	}



	void Initialize() {
		MobileAds.Initialize ("YOUR_ADMOB_APP_ID");
		m_ad = new InterstitialAd (m_gameOverAD);
	}
	
	/// <summary>
	/// If no ad is loaded, it requests one so that a later call can show it.
	/// </summary>
	public void Show()
	{
		if (m_ad.IsLoaded()) {
			m_ad.Show();
		} else {
			Load ();
		}
	}
	
	public void Load()
	{
		m_ad.LoadAd (new AdRequest.Builder ().Build ());
	}

	// Update is called once per frame
	void Update () {

	}
}

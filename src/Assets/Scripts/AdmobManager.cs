/*
 * Creates a bottom AdMob banner and an interstitial on Start, then shows the interstitial on
 * demand. While adRequest is non-null, a load is already pending, so repeated calls only check
 * IsLoaded instead of loading again.
 */
using UnityEngine;

using GoogleMobileAds.Api;

public class AdmobManager : MonoBehaviour {

	public		GoogleMobileAds.Api.BannerView			bannerView;
	public		GoogleMobileAds.Api.InterstitialAd		interstitial;
	public		GoogleMobileAds.Api.AdRequest			adRequest;
	
	void Start(){
		this.bannerView = new GoogleMobileAds.Api.BannerView("ca-app-pub-0000000000000000/0000000000", AdSize.Banner, AdPosition.Bottom);
		
		this.interstitial = new GoogleMobileAds.Api.InterstitialAd("ca-app-pub-0000000000000000/0000000000");
	}
	
	public bool InterstiialAdmobShow(){
		
		if(null == this.adRequest){
			this.adRequest = new AdRequest.Builder().Build();
			
			// Load an interstitial ad, once until it is shown
			this.interstitial.LoadAd(this.adRequest);
		}
		
		if(interstitial.IsLoaded()){
			interstitial.Show();
			// Clearing the request lets the next call build a new one and load another ad.
			this.adRequest = null;
			return true;
		}else{
			return false;
		}
	}
}

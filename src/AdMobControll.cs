/*
 * Wraps the ad plug-in for banner, interstitial and rewarded video ads. An interstitial is
 * requested with a flag that says whether to show it as soon as it loads. A rewarded video must
 * first be requested with RequestRewardAd, which hooks up the handlers and loads one; only then
 * can ShowAdVideo show it. A new video is loaded after each one is closed. getAdVideoView tells
 * whether the last shown video was watched through to its reward.
 */
using System;
using GoogleMobileAds.Api;

public class AdMobControll {

	// 広告ユニットID（広告サービスのテスト用ID）
	private const string bannerId = "ca-app-pub-3940256099942544/6300978111";
	private const string interstitialId = "ca-app-pub-3940256099942544/1033173712";
	private const string rewardId = "ca-app-pub-3940256099942544/5224354917";
	private BannerView bannerView;
	private InterstitialAd interstitial;
	private RewardBasedVideoAd rewardBasedVideo;
	private bool isInterstitialShow;	// true=読み込み後すぐに表示
	private bool isVideoView;			// true=動画を最後まで見た

	// バナー広告のリクエスト
	public void RequestBanner () {
		bannerView = new BannerView(bannerId, AdSize.Banner, AdPosition.Bottom);
		bannerView.LoadAd(new AdRequest.Builder().Build());
	}

	// インタースティシャル広告のリクエスト
	public void RequestInterstitial (bool isShow) {
		// The flag is kept in a field that the load handler reads, so it is the latest request's
		// flag that decides whether the loaded ad is shown.
		isInterstitialShow = isShow;
		interstitial = new InterstitialAd(interstitialId);
		interstitial.OnAdLoaded += HandleInterstitialLoaded;
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	// インタースティシャル広告の読み込み完了
	private void HandleInterstitialLoaded (object sender, EventArgs args) {
		if(isInterstitialShow) {
			interstitial.Show();
		}
	}

	// 動画広告のリクエスト
	public void RequestRewardAd () {
		rewardBasedVideo = RewardBasedVideoAd.Instance;
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
		rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), rewardId);
	}

	// 動画広告を最後まで見た
	private void HandleRewardBasedVideoRewarded (object sender, Reward args) {
		isVideoView = true;
	}

	// 動画広告が閉じられたら次の動画を読み込む
	private void HandleRewardBasedVideoClosed (object sender, EventArgs args) {
		if(!rewardBasedVideo.IsLoaded()) {
			rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), rewardId);
		}
	}

	// 動画広告の表示
	public void ShowAdVideo () {
		// The flag is cleared before showing, so afterwards it only tells about this video. If no
		// video is loaded, nothing is shown and the flag stays false.
		isVideoView = false;
		if(rewardBasedVideo.IsLoaded()) {
			rewardBasedVideo.Show();
		}
	}

	// 動画広告を最後まで見たか
	public bool getAdVideoView () {
		return isVideoView;
	}

	// バナー広告の削除
	public void DestoroyBanner () {
		if(bannerView != null) {
			bannerView.Destroy();
		}
	}

	// インタースティシャル広告の削除
	public void DestoroyInterstitial () {
		if(interstitial != null) {
			interstitial.Destroy();
		}
	}
}

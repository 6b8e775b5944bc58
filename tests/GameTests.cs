/*
 * Checks each game script against the stub engine, ad service and store. Every test builds
 * components with Add, whose AddComponent runs Awake, and fires Start or Update with Run. It then
 * asserts on PlayerPrefs, the active scene index, the UI fields and the stub read-backs. All of
 * that state is static, so parallel runs are turned off and the constructor resets it before each
 * test.
 */
using System.Reflection;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using GUI;
using OnePF;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests
{
	// engine, ad and store state is static: each test starts from a new scene and empty PlayerPrefs
	public GameTests ()
	{
		// LoadScene(0) swaps in an empty live list, so FindObjectOfType cannot return a previous
		// test's objects.
		SceneManager.LoadScene (0);
		PlayerPrefs.DeleteAll ();
		// A null listener leaves loaded false, because Load returns early without one. No rewarded
		// video is ready until a test's RewardedBtn registers callbacks.
		Appodeal.setRewardedVideoCallbacks (null);
		OpenIAB.paid.Clear ();
		// Drops purchases that an earlier test left in the store's held inventory.
		OpenIAB.held = new Inventory ();
		// Field-like events are stored in private static delegate fields. Nulling them removes
		// handlers that earlier tests' PurchaseIABGame objects subscribed, which would otherwise
		// still run on every store event.
		foreach (FieldInfo handlers in typeof (OpenIABEventManager).GetFields (BindingFlags.Static | BindingFlags.NonPublic))
			handlers.SetValue (null, null);
	}

	/// <summary>
	/// Each component gets its own object, so GetComponent on it finds only what the test adds
	/// there.
	/// </summary>
	static T Add<T> () where T : Component, new()
	{
		return new GameObject ().AddComponent<T> ();
	}

	/// <summary>
	/// Returns the component so calls chain, as in Run(Run(menu), "Update"), which runs Start and
	/// then Update.
	/// </summary>
	static T Run<T> (T component, string methodName = "Start") where T : Component
	{
		component.gameObject.SendMessage (methodName);
		return component;
	}

	/// <summary>
	/// dynamic is used because PushLevel, PushSkin and PushVehicle all expose _push and price but
	/// share no shown type. The badge Text is returned after Start has run.
	/// </summary>
	static Text Badge<T> (params int[] price) where T : Component, new()
	{
		Text text = Add<Text> ();
		dynamic push = Add<T> ();
		push._push = text.gameObject;
		push.price = price;
		Run ((T)push);
		return text;
	}

	[Fact]
	public void PreLoader_LoadsMainMenu ()
	{
		Run (Add<PreLoader> ());
		Assert.Equal (1, SceneManager.GetActiveScene ().buildIndex);
	}

	[Fact]
	public void MainMenu_ShowsSavedScore ()
	{
		PlayerPrefs.SetInt ("totalScore", 1200);
		MainMenu menu = Add<MainMenu> ();
		menu._txtScore = Add<Text> ();
		Run (Run (menu), "Update");
		Assert.Equal ("Score: 1200", menu._txtScore.text);
	}

	[Fact]
	public void MainMenu_NewGameLoadsGameScene ()
	{
		// NewGame is expected to reset curPlayer to 0 and the Ads count to 0 and to load scene 2.
		// Loading the scene empties the live list, so no MainMenu is found afterwards.
		PlayerPrefs.SetInt ("curPlayer", 2);
		Add<Ads> ()._count = 3;
		MainMenu menu = Add<MainMenu> ();
		menu.NewGame (4);
		Assert.Equal (4, PlayerPrefs.GetInt ("curLevel"));
		Assert.Equal (0, PlayerPrefs.GetInt ("curPlayer"));
		Assert.Equal (0, Ads.Instance._count);
		Assert.Equal (2, SceneManager.GetActiveScene ().buildIndex);
		Assert.Null (Object.FindObjectOfType<MainMenu> ());
	}

	[Fact]
	public void MainMenu_Buttons ()
	{
		MainMenu menu = Add<MainMenu> ();
		AudioSource audio = menu.gameObject.AddComponent<AudioSource> ();
		menu._sfxClick = new AudioClip ();
		Run (menu).PlayClickSound ();
		Assert.Same (menu._sfxClick, audio.playedOneShot);
		menu.ChangeStyle (1);
		Assert.Equal (1, PlayerPrefs.GetInt ("style"));
		menu.ClearSave ();
		Assert.False (PlayerPrefs.HasKey ("style"));
		// quitRequested is static, so it is cleared here before the call sets it.
		Application.quitRequested = false;
		menu.ExitGame ();
		Assert.True (Application.quitRequested);
	}

	[Fact]
	public void RetroClassicVeh_ShowsTheSavedStyle ()
	{
		RetroClassicVeh veh = Add<RetroClassicVeh> ();
		veh._classic = new[] { new GameObject () };
		veh._retro = new[] { new GameObject () };
		Run (veh);
		Assert.True (veh._classic[0].activeSelf);
		Assert.False (veh._retro[0].activeSelf);
		PlayerPrefs.SetInt ("style", 1);
		Run (veh);
		Assert.False (veh._classic[0].activeSelf);
		Assert.True (veh._retro[0].activeSelf);
	}

	[Fact]
	public void LvlButton_LoadsItsScene ()
	{
		lvlButton button = Add<lvlButton> ();
		button.sceneIndex = 3;
		button.LoadLevel ();
		Assert.Equal (3, SceneManager.GetActiveScene ().buildIndex);
	}

	[Fact]
	public void Badges_CountUnboughtItemsTheScorePays ()
	{
		// With 250 points, two of the prices 100, 200 and 300 are affordable. level1 at 1 lowers
		// the level count to 1, skin1 at 0 leaves the skin count at 2, and with no vehicle key the
		// vehicle count stays 2.
		PlayerPrefs.SetInt ("totalScore", 250);
		PlayerPrefs.SetInt ("level1", 1);
		PlayerPrefs.SetInt ("skin1", 0);
		Assert.Equal ("1", Badge<PushLevel> (100, 200, 300).text);
		Assert.Equal ("2", Badge<PushSkin> (100, 200, 300).text);
		Assert.Equal ("2", Badge<PushVehicle> (100, 200, 300).text);
	}

	[Fact]
	public void Badge_HidesAtNone ()
	{
		// A price equal to the score counts as affordable, so the badge shows at first. Once veh1
		// is 1, RefreshPurchase finds nothing left to buy and hides it.
		PlayerPrefs.SetInt ("totalScore", 100);
		Text text = Badge<PushVehicle> (100);
		Assert.True (text.gameObject.activeSelf);
		PlayerPrefs.SetInt ("veh1", 1);
		Object.FindObjectOfType<PushVehicle> ().RefreshPurchase ();
		Assert.False (text.gameObject.activeSelf);
	}

	[Fact]
	public void ScoreTotal_SpacesThousands ()
	{
		PlayerPrefs.SetInt ("totalScore", 1234567);
		Run (Add<GameController> ());
		ScoreTotal score = Add<ScoreTotal> ();
		Text text = score.gameObject.AddComponent<Text> ();
		Run (Run (score), "Update");
		// Digits are grouped in threes from the right with spaces, so "999" stays as it is and
		// "1000" becomes "1 000".
		Assert.Equal ("1 234 567", text.text);
		Assert.Equal ("999", score.SpaceString ("999"));
		Assert.Equal ("1 000", score.SpaceString ("1000"));
		Assert.Equal ("123 456", score.SpaceString ("123456"));
	}

	[Fact]
	public void SelPlayer_ShowsOneAndWraps ()
	{
		SelPlayer sel = Add<SelPlayer> ();
		sel._players = new[] { new GameObject (), new GameObject (), new GameObject () };
		// All three players start active. After Start and one ChangePlayer only the first is
		// shown, stepping back from the first wraps to the last, and stepping forward from the
		// last wraps to the first.
		Run (sel).ChangePlayer ();
		Assert.Equal (new[] { true, false, false }, System.Array.ConvertAll (sel._players, p => p.activeSelf));
		sel.ChangePlayerBack ();
		Assert.Equal (new[] { false, false, true }, System.Array.ConvertAll (sel._players, p => p.activeSelf));
		sel.ChangePlayer ();
		Assert.True (sel._players[0].activeSelf);
	}

	[Fact]
	public void SlowMoBtn_StartsSavedAndToggles ()
	{
		PlayerPrefs.SetInt ("slowMo", 1);
		SlowMoBtn btn = Add<SlowMoBtn> ();
		btn._slowMoIco = new GameObject ();
		Run (btn);
		Assert.True (btn._slowMoIco.activeSelf);
		btn.ChangeSlowMo ();
		Assert.False (btn._slowMoIco.activeSelf);
		Assert.Equal (0, PlayerPrefs.GetInt ("slowMo"));
	}

	[Fact]
	public void SoundOptions_StartsSavedAndToggles ()
	{
		// A saved sound value of 1 means muted at Start: the off sprite is shown and the volume is
		// 0. Toggling unmutes and saves 0.
		PlayerPrefs.SetInt ("sound", 1);
		SoundOptions sound = Add<SoundOptions> ();
		sound.img = Add<Image> ();
		sound._spOn = new Sprite ();
		sound._spOff = new Sprite ();
		Run (sound);
		Assert.Same (sound._spOff, sound.img.sprite);
		Assert.Equal (0f, AudioListener.volume);
		sound.ChangeSound ();
		Assert.Same (sound._spOn, sound.img.sprite);
		Assert.Equal (1f, AudioListener.volume);
		Assert.Equal (0, PlayerPrefs.GetInt ("sound"));
	}

	[Fact]
	public void VechicleSound_PitchFollowsSpeed ()
	{
		VechicleSound sound = Add<VechicleSound> ();
		AudioSource audio = sound.gameObject.AddComponent<AudioSource> ();
		sound._chassis = sound.gameObject.AddComponent<Chassis> ();
		sound._chassis._body = sound.gameObject.AddComponent<Rigidbody> ();
		// A velocity of (30, 40, 0) has a magnitude of 50, and the expected pitch is 3.5, checked
		// to three decimals.
		sound._chassis._body.velocity = new Vector3 (30f, 40f, 0f);
		Run (Run (sound), "Update");
		Assert.Equal (3.5f, audio.pitch, 3);
	}

	[Fact]
	public void TextRewVideo_Hides ()
	{
		TextRewVideo txt = Add<TextRewVideo> ();
		txt.HideGO ();
		Assert.False (txt.gameObject.activeSelf);
	}

	[Fact]
	public void RewardedVideo_AddsScoreAndRefreshesBadges ()
	{
		PlayerPrefs.SetInt ("totalScore", 1000);
		GameController game = Run (Add<GameController> ());
		Add<GoogleAnalyticsV3> ();
		// The 1200 skin is unaffordable at 1000 points. The stub plays the video to its end inside
		// ShowRewarded_video, the score rises by 500 to 1500 and is saved, and the skin badge then
		// counts one affordable item.
		Text skinBadge = Badge<PushSkin> (1200);
		Badge<PushVehicle> (2000);
		RewardedBtn btn = Add<RewardedBtn> ();
		btn._txt_rewarded = new GameObject ();
		btn.ShowTxtRewarded (false);
		Run (btn).ShowRewarded_video ();
		Assert.Equal (1500, game.totalScore);
		Assert.Equal (1500, PlayerPrefs.GetInt ("totalScore"));
		Assert.True (skinBadge.gameObject.activeSelf);
		Assert.Equal ("1", skinBadge.text);
		Assert.True (btn._txt_rewarded.activeSelf);
	}

	[Fact]
	public void RewardedVideo_NoAdLoadedDoesNothing ()
	{
		// RewardedBtn's Start is never run here, so no callbacks are registered, the stub reports
		// nothing loaded, and showing changes nothing.
		GameController game = Run (Add<GameController> ());
		RewardedBtn btn = Add<RewardedBtn> ();
		btn._txt_rewarded = new GameObject ();
		btn.ShowTxtRewarded (false);
		btn.ShowRewarded_video ();
		Assert.Equal (0, game.totalScore);
		Assert.False (btn._txt_rewarded.activeSelf);
	}

	/// <summary>
	/// GameController and Analytics are added before PurchaseIABGame's Start runs.
	/// </summary>
	static GameController StartPurchase ()
	{
		GameController game = Add<GameController> ();
		Add<Analytics> ();
		Run (Add<PurchaseIABGame> ());
		return game;
	}

	[Fact]
	public void Purchase_UnpaidFails ()
	{
		GameController game = StartPurchase ();
		Object.FindObjectOfType<PurchaseIABGame> ().PurchaseOpen ("no_ads");
		Assert.False (game.sku_no_ads);
		Assert.False (PlayerPrefs.HasKey ("sku_no_ads"));
	}

	[Fact]
	public void Purchase_PaidSetsAndSavesTheFlag ()
	{
		GameController game = StartPurchase ();
		PurchaseIABGame purchase = Object.FindObjectOfType<PurchaseIABGame> ();
		// A paid purchase of another SKU succeeds but leaves the no-ads flag unset. Only no_ads
		// sets the flag and saves 1.
		OpenIAB.paid.Add ("coins");
		purchase.PurchaseOpen ("coins");
		Assert.False (game.sku_no_ads);
		OpenIAB.paid.Add ("no_ads");
		purchase.PurchaseOpen ("no_ads");
		Assert.True (game.sku_no_ads);
		Assert.Equal (1, PlayerPrefs.GetInt ("sku_no_ads"));
	}

	[Fact]
	public void Purchase_SavedFlagRestoresAtStart ()
	{
		PlayerPrefs.SetInt ("sku_no_ads", 1);
		Assert.True (StartPurchase ().sku_no_ads);
	}

	[Fact]
	public void Purchase_HeldByTheStoreRestoresAtStart ()
	{
		// Buying directly puts no_ads into the stub's held inventory before PurchaseIABGame
		// starts, so a later inventory query reports it. The success event raised here reaches no
		// handler, because the constructor cleared them.
		OpenIAB.paid.Add ("no_ads");
		OpenIAB.purchaseProduct ("no_ads", "");
		Assert.True (StartPurchase ().sku_no_ads);
	}
}

// Plays the Unity engine's part: builds each scene's objects with the fields the inspector would
// set, runs Awake (AddComponent), Start and a frame of Update, and clicks each button once.
using System;
using System.Linq;
using AppodealAds.Unity.Common;
using GUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// PreLoader is built while the active scene is still 0, and its Awake runs inside AddComponent.
// The Start sent next loads scene 1 (see PreLoader_LoadsMainMenu), which empties the live list, so
// the PreLoader object is gone by the time Menu builds the main menu.
new GameObject ("PreLoader").AddComponent<PreLoader> ();
Send ("Start");
MainMenu menu = Menu ();

// Each button is clicked through the first live component of its type, and Show then runs one
// Update frame so the printed state includes whatever Update changes.
Find<SoundOptions> ().ChangeSound ();
Show ("sound");
Find<SlowMoBtn> ().ChangeSlowMo ();
Show ("slow motion");
Find<SelPlayer> ().ChangePlayer ();
Show ("next player");
Find<SelPlayer> ().ChangePlayerBack ();
Show ("previous player");
menu.ChangeStyle (1);
Show ("retro style");
Find<RewardedBtn> ().ShowRewarded_video ();
Show ("rewarded video");
Find<TextRewVideo> ().HideGO ();
Show ("reward text closed");
// Nothing here adds a SKU to OpenIAB.paid, so the stub store answers this purchase as failed and
// the printed flag stays False, as in Purchase_UnpaidFails.
Find<PurchaseIABGame> ().PurchaseOpen (PurchaseIABGame.sku_no_ads);
Console.WriteLine ("   no ads: " + Find<GameController> ().sku_no_ads);
menu.PlayClickSound ();
// AudioSource.playedOneShot is the stub's read-back of the clip that PlayOneShot played last.
Console.WriteLine ("   click sound played: " + menu.GetComponent<AudioSource> ().playedOneShot.name);
// This button's sceneIndex is 2. Loading that scene replaces the live list, so the Show that
// follows prints scene 2 and then returns early because no MainMenu is found.
Find<lvlButton> ().LoadLevel ();
Show ("level button");

// the player comes back to the main menu
SceneManager.LoadScene (1);
// Menu rebuilds the scene-1 objects, and NewGame(1) then loads scene 2 (see
// MainMenu_NewGameLoadsGameScene). The objects created below are therefore the only live ones in
// the game scene.
Menu ().NewGame (1);
GameObject style = new GameObject ("Style");
// Which car list is shown depends on the saved "style" key, which ChangeStyle(1) set above. Per
// RetroClassicVeh_ShowsTheSavedStyle, style 1 shows _retro and otherwise _classic is shown.
RetroClassicVeh veh = style.AddComponent<RetroClassicVeh> ();
veh._classic = new[] { new GameObject ("ClassicCar") };
veh._retro = new[] { new GameObject ("RetroCar") };
GameObject vehicle = new GameObject ("Vehicle");
vehicle.AddComponent<AudioSource> ();
Chassis chassis = vehicle.AddComponent<Chassis> ();
chassis._body = vehicle.AddComponent<Rigidbody> ();
// The AudioSource, Chassis and Rigidbody all sit on one object, so VechicleSound reaches the body
// through _chassis._body on its own GameObject.
vehicle.AddComponent<VechicleSound> ()._chassis = chassis;
Send ("Start");
// The velocity is set after Start and before Show's Update frame, because the engine pitch is
// derived from it during Update.
chassis._body.velocity = new Vector3 (20f, 0f, 10f);
Show ("new game, vehicle moving");
Console.WriteLine ("   cars shown: " + string.Join (", ", veh._classic.Concat (veh._retro).Where (c => c.activeSelf).Select (c => c.name)));
Console.WriteLine ("   engine pitch: " + vehicle.GetComponent<AudioSource> ().pitch);

SceneManager.LoadScene (1);
menu = Menu ();
// The rewarded video above saved totalScore, so this line shows whether ClearSave keeps that key
// while it removes "style".
menu.ClearSave ();
Console.WriteLine ("-- clear save: saved score kept: " + PlayerPrefs.HasKey ("totalScore"));
menu.ExitGame ();
Console.WriteLine ("-- exit: quit asked: " + Application.quitRequested);

// Builds scene 1 on one manager object in Unity's order. AddComponent runs each Awake at once, the
// inspector fields are filled afterwards, and only then does Send("Start") start every live
// object. A script that read these fields in Awake would see them unset.
static MainMenu Menu ()
{
	GameObject manager = new GameObject ("GameController");
	manager.AddComponent<GameController> ();
	manager.AddComponent<Ads> ();
	manager.AddComponent<Analytics> ();
	manager.AddComponent<GoogleAnalyticsV3> ();
	manager.AddComponent<PurchaseIABGame> ();
	MainMenu menu = manager.AddComponent<MainMenu> ();
	manager.AddComponent<AudioSource> ();
	menu._txtScore = Label ("Score");
	menu._sfxClick = new AudioClip { name = "click" };
	SoundOptions sound = manager.AddComponent<SoundOptions> ();
	sound.img = Label ("SoundButton").gameObject.AddComponent<Image> ();
	sound._spOn = new Sprite { name = "sound on" };
	sound._spOff = new Sprite { name = "sound off" };
	manager.AddComponent<SlowMoBtn> ()._slowMoIco = new GameObject ("SlowMoIcon");
	// Only Player3 starts active, so the selector's first Start and clicks begin from a single
	// visible player.
	GameObject[] players = { new GameObject ("Player1"), new GameObject ("Player2"), new GameObject ("Player3") };
	players[0].SetActive (false);
	players[1].SetActive (false);
	manager.AddComponent<SelPlayer> ()._players = players;
	PushLevel level = manager.AddComponent<PushLevel> ();
	level._push = Label ("LevelBadge").gameObject;
	level.price = new[] { 0, 400, 1000 };
	PushSkin skin = manager.AddComponent<PushSkin> ();
	skin._push = Label ("SkinBadge").gameObject;
	skin.price = new[] { 300, 600 };
	PushVehicle vehicle = manager.AddComponent<PushVehicle> ();
	vehicle._push = Label ("VehicleBadge").gameObject;
	vehicle.price = new[] { 500, 1500 };
	Label ("TotalScore").gameObject.AddComponent<ScoreTotal> ();
	RewardedBtn rewarded = manager.AddComponent<RewardedBtn> ();
	rewarded._txt_rewarded = new GameObject ("RewardText");
	rewarded._txt_rewarded.AddComponent<TextRewVideo> ();
	// The reward text is hidden before Start, so it shows up only after a rewarded video has
	// finished.
	rewarded.ShowTxtRewarded (false);
	new GameObject ("LevelButton").AddComponent<lvlButton> ().sceneIndex = 2;
	Send ("Start");
	Show ("main menu");
	return menu;
}

static Text Label (string name)
{
	return new GameObject (name).AddComponent<Text> ();
}

// Returns the first match in the live list's creation order, or null when no live object has the
// component, for example after the game scene has loaded.
static T Find<T> () where T : UnityEngine.Object
{
	return UnityEngine.Object.FindObjectOfType<T> ();
}

// Iterates over a copy of the live list, because a Start can load a scene or create objects while
// the loop runs.
static void Send (string methodName)
{
	foreach (GameObject go in GameObject.live.ToArray ()) go.SendMessage (methodName);
}

// Runs one Update on every live object and then prints the menu's state. It stops after the scene
// line when no MainMenu is live, since the game scene has none of these components.
static void Show (string step)
{
	Send ("Update");
	Console.WriteLine ("-- " + step + ": scene " + SceneManager.GetActiveScene ().buildIndex + " loaded");
	MainMenu menu = Find<MainMenu> ();
	if (menu == null) return;
	Console.WriteLine ("   " + menu._txtScore.text + "; total score: " + Find<ScoreTotal> ().GetComponent<Text> ().text);
	Console.WriteLine ("   badges: level " + Badge (Find<PushLevel> ()._push) + ", skin " + Badge (Find<PushSkin> ()._push) + ", vehicle " + Badge (Find<PushVehicle> ()._push));
	Console.WriteLine ("   " + Find<SoundOptions> ().img.sprite.name + ", volume " + AudioListener.volume + "; slow motion icon " + (Find<SlowMoBtn> ()._slowMoIco.activeSelf ? "shown" : "hidden"));
	Console.WriteLine ("   player shown: " + string.Join (", ", Find<SelPlayer> ()._players.Where (p => p.activeSelf).Select (p => p.name)) + "; reward text " + (Find<TextRewVideo> ().gameObject.activeSelf ? "shown" : "hidden"));
}

static string Badge (GameObject push)
{
	return push.activeSelf ? push.GetComponent<Text> ().text : "hidden";
}

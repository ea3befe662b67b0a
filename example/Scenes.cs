/*
 * Builds each scene's objects when Engine.load calls build, which Player.start installs as
 * Engine.loadScene, and hands them to the game's scripts through their public fields. Small
 * helpers make placed objects, tappable boxes with a BoxCollider, text, widgets under an optional
 * panel and named audio sources. Engine.load runs build with its building flag set, so objects
 * hidden and components added here send no OnEnable until the build ends. The ngui flag must be
 * set before a load, and creation order matters where one script reads what another sets up.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays Unity's part in building the scenes: the objects the scripts find by name, and their public fields
/// wired as the Inspector would. Scene numbers are those the scripts load.
/// </summary>
public static class Scenes
{
	/// <summary>Picks the NGUI variant of scenes 3, 4 and 5.</summary>
	public static bool ngui;

	/// <summary>The reward the video-ad stand-in's zone pays.</summary>
	public const int videoReward = 10000;

	/// <summary>
	/// A number with no case, including any outside 0 to 5, builds an empty scene.
	/// </summary>
	public static void build(int n)
	{
		switch (n)
		{
			case 0: menu(); break;
			case 1: game(); break;
			case 2: results(); break;
			case 3: if (ngui) levelSelectPots(); else levelSelect(); break;
			case 4: if (ngui) shopPanel(); else shop(); break;
			case 5: if (ngui) getCoins(); else coinStore(); break;
		}
	}

	static void menu()
	{
		GameObject cam = camera();
		cam.AddComponent<CameraScroll>();
		coinBalance();
		MessageBox box = messageBox();
		// The one MessageBox goes to the back button and to every ExitScript below, so they all
		// share its yes and no callback lists.
		back(0, true, box);
		// ExitScript buttons: exit asks to quit; play, shop and coins load scenes 3, 4 and 5.
		string[] buttons = { "exit", "play", "shop", "coins" };
		for (int i = 0; i < buttons.Length; i++)
		{
			ExitScript exit = new GameObject("ExitScript").AddComponent<ExitScript>();
			exit.XExit = widget<UIButton>(buttons[i], null);
			exit.ExitApplication = i == 0;
			// LoadLevel is i + 2: play (i = 1) gets 3, shop 4, coins 5, and exit gets 2 alongside
			// ExitApplication.
			exit.LoadLevel = i + 2;
			exit.msgbx = box;
		}
		GameObject socialPanel = new GameObject("SocialExperience");
		SocialExperience social = socialPanel.AddComponent<SocialExperience>();
		social.likeUs = widget<UIButton>("like", socialPanel);
		social.shareFacebook = widget<UIButton>("share", socialPanel);
		social.errormsg = widget<UILabel>("errormsg", socialPanel);
	}

	static void game()
	{
		// The pot comes first, so that FruitCatch's extra life is set before the HUD shows the lives.
		GameObject pot = make("pot", 0, -4);
		pot.tag = "Player";
		pot.AddComponent<TouchScript>();
		pot.AddComponent<FruitCatch>();
		sound(pot, "catch");
		// The pot has no Rigidbody2D; its pairs with falling items still count because prefabs
		// gives each item one, and the engine tests only pairs where either side has a body.
		pot.AddComponent<BoxCollider2D>().size = new Vector2(2, 1);
		HUDScript hud = camera().AddComponent<HUDScript>();
		hud.scorekeeper = widget<UILabel>("score", null);
		hud.goldscore = widget<UILabel>("gold", null);
		for (int i = 1; i <= 6; i++) make("life" + i, -7 + i, 4.5f);
		GameObject floor = make("floor", 0, -7);
		// The floor lies below the view, which spans y -5 to 5 around the camera at 0; an item's
		// default 1-high box meets this 1-high floor once the item's centre falls below y -6.
		floor.AddComponent<BoxCollider2D>().size = new Vector2(40, 1);
		floor.AddComponent<FalltoDeath>();
		Spawner spawner = new GameObject("Spawner").AddComponent<Spawner>();
		spawner.spawnableObjects = prefabs("tomato", "onion", "brocolli", "carrot", "garlic", "cabbage", "pepper");
		spawner.spawnableDamagingObjects = prefabs("knife1", "bomb", "knife2", "dynamite");
		spawner.spawnableSpecialObjects = prefabs("addlife");
		sound(new GameObject("game pages-12"), "game pages-12");
		GameButtons buttons = new GameObject("GameButtons").AddComponent<GameButtons>();
		sound(buttons.gameObject, "button");
		buttons.pausebutton = widget<UIButton>("pause", null).gameObject;
		buttons.pausemenu = new GameObject("pausemenu");
		buttons.resumebutton = widget<UIButton>("resume", buttons.pausemenu).gameObject;
		buttons.restartbutton = widget<UIButton>("restart", buttons.pausemenu).gameObject;
		buttons.exitbutton = widget<UIButton>("exit", buttons.pausemenu).gameObject;
		// Hidden after its buttons are parented, so they are inactive through it; no OnDisable is
		// sent during the build, and showing the panel later sends OnEnable to it and to each
		// child whose own flag is active.
		buttons.pausemenu.SetActive(false);
		buttons.msgbx = messageBox();
	}

	static GameObject[] prefabs(params string[] tags)
	{
		List<GameObject> made = new List<GameObject>();
		foreach (string tag in tags)
		{
			// Engine.prefab takes each item out of the scene, so it is never updated or found by
			// name and only serves Instantiate as the original.
			GameObject item = Engine.prefab(new GameObject(tag));
			// The tag equals the name and instantiate copies the tag, so a clone named
			// tomato(Clone) is still tagged tomato.
			item.tag = tag;
			item.AddComponent<Rigidbody2D>();
			item.AddComponent<BoxCollider2D>();
			sound(item, tag);
			item.AddComponent<PauseListener>();
			made.Add(item);
		}
		return made.ToArray();
	}

	static void results()
	{
		camera();
		EndLevelTouchScript end = new GameObject("EndLevel").AddComponent<EndLevelTouchScript>();
		sound(end.gameObject, null);
		end.applause = clip("applause");
		end.boo = clip("boo");
		end.buttompress = clip("button");
		text("levelpassed", 0, 4);
		text("score", 0, 1);
		text("gold", 0, 0);
		text("comment", 0, -1);
		make("pot1", 0, 2.5f).AddComponent<SpriteRenderer>();
		box("next", 4, -3.5f);
		box("restart", 0, -3.5f);
		box("returnlevels", -4, -3.5f);
	}

	static void levelSelect()
	{
		camera();
		for (int i = 1; i <= 6; i++)
		{
			// i = 1 to 3 give x -4, 0, 4 at y 2; i = 4 to 6 give the same x at y -2.5; each label
			// sits 1.5 below its pot.
			float x = -4 + 4 * ((i - 1) % 3), y = i <= 3 ? 2 : -2.5f;
			box("pot" + i, x, y).AddComponent<SpriteRenderer>();
			box("txt" + i, x, y - 1.5f).AddComponent<TextMesh>();
		}
		GameObject select = new GameObject("LevelSelect");
		select.AddComponent<LoadLevelSelect>();
		select.AddComponent<SwipeDetector>();
		sound(select, "button");
		back(0, false, null);
	}

	/// <summary>Four pages of six pots; pot and label names carry their level, pot1 to pot24.</summary>
	static void levelSelectPots()
	{
		camera();
		for (int page = 0; page < 4; page++)
		{
			GameObject panel = new GameObject("page" + (page + 1));
			LevelSelectPots pots = panel.AddComponent<LevelSelectPots>();
			sound(panel, "button");
			pots.swipeposition = page;
			UISprite[] sprites = new UISprite[6];
			UILabel[] labels = new UILabel[6];
			for (int i = 0; i < 6; i++)
			{
				// Numbering runs across pages: page = 1, i = 0 gives pot7 and txt7; each pot is a
				// UIButton object that also gets the UISprite held by LevelSelectPots.
				sprites[i] = widget<UIButton>("pot" + (page * 6 + i + 1), panel).gameObject.AddComponent<UISprite>();
				labels[i] = widget<UILabel>("txt" + (page * 6 + i + 1), panel);
			}
			pots.pot1 = sprites[0]; pots.pot2 = sprites[1]; pots.pot3 = sprites[2];
			pots.pot4 = sprites[3]; pots.pot5 = sprites[4]; pots.pot6 = sprites[5];
			pots.txt1 = labels[0]; pots.txt2 = labels[1]; pots.txt3 = labels[2];
			pots.txt4 = labels[3]; pots.txt5 = labels[4]; pots.txt6 = labels[5];
		}
		back(0, false, null);
	}

	/// <summary>
	/// shopPanel wires fields from this order by index, and shop puts item i at x = -5 + 6i, giving
	/// -5, 1, 7, 13 and 19; with the camera at 0 the view ends at 7.5, so the last two are off
	/// screen until it moves.
	/// </summary>
	static readonly string[] shopItems = { "activatebonuslives", "unlockinfinitelevel", "getextralife", "unlockpepper", "likeus" };

	static void shop()
	{
		CameraScrollShop scroll = storeScene().AddComponent<CameraScrollShop>();
		scroll.buttonpressed = clip("button");
		for (int i = 0; i < shopItems.Length; i++) box(shopItems[i], -5 + 6 * i, 0);
	}

	static void shopPanel()
	{
		storeScene();
		GameObject panel = new GameObject("shop");
		Shop shop = panel.AddComponent<Shop>();
		sound(panel, null);
		shop.buttonpressed = clip("button");
		shop.thispanel = panel;
		shop.btnactivatebonuslives = widget<UIButton>(shopItems[0], panel);
		shop.btnunlockinfinite = widget<UIButton>(shopItems[1], panel);
		shop.btngetextralife = widget<UIButton>(shopItems[2], panel);
		shop.btnUnlockPepper = widget<UIButton>(shopItems[3], panel);
		shop.btnlikeus = widget<UIButton>(shopItems[4], panel);
		shop.goldcoins = widget<UILabel>("gold", panel);
		shop.msgbx = messageBox();
	}

	static readonly string[] packs = { "Coin500000", "Coin1000000", "Coin2500000s", "Coin6000000", "Coin15000000", "Coin30000000", "likeus" };

	static void coinStore()
	{
		CameraScrollGetCoins scroll = storeScene().AddComponent<CameraScrollGetCoins>();
		scroll.buttonpressed = clip("button");
		// Packs sit at x = -5 + 5i, from -5 up to 25, so with the camera at 0 only the first three
		// are on screen.
		for (int i = 0; i < packs.Length; i++) box(packs[i], -5 + 5 * i, 0);
		text("errormsg", 0, -3);
	}

	static void getCoins()
	{
		storeScene();
		AdColony.zoneReward = videoReward;
		GameObject panel = new GameObject("GetCoins");
		GetCoins store = panel.AddComponent<GetCoins>();
		store.Coin500000 = widget<UIButton>("Coin500000", panel);
		store.Coin1000000 = widget<UIButton>("Coin1000000", panel);
		store.Coin2500000 = widget<UIButton>("Coin2500000", panel);
		store.Coin6000000 = widget<UIButton>("Coin6000000", panel);
		store.Coin15000000 = widget<UIButton>("Coin15000000", panel);
		store.Coin30000000 = widget<UIButton>("Coin30000000", panel);
		store.LikeUs = widget<UIButton>("likeus", panel);
		store.WatchVideo = widget<UIButton>("watchvideo", panel);
		store.WatchVideo2 = widget<UIButton>("watchvideo2", panel);
		store.WatchVideo.gameObject.SetActive(false);
		store.WatchVideo2.gameObject.SetActive(false);
		store.goldcoins = widget<UILabel>("gold", panel);
		store.errormsg = widget<UILabel>("errormsg", panel);
	}

	/// <summary>What scenes 4 and 5 share: the camera with a sound, the coin balance, and back to 0.</summary>
	static GameObject storeScene()
	{
		GameObject cam = camera();
		sound(cam, null);
		coinBalance();
		back(0, false, null);
		return cam;
	}

	static GameObject camera()
	{
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		// At z -10 a screen ray starts at z -10, and raycast keeps a box at z 0 with depth 1
		// because 0 + 0.5 is not below -10.
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		return cam;
	}

	static void coinBalance()
	{
		text("CoinBalance", -4, 4.5f).gameObject.AddComponent<CoinBalance>();
	}

	/// <summary>The back button: in the menu it asks to exit, elsewhere it leads to scene 0.</summary>
	static void back(int load, bool exit, MessageBox box)
	{
		TextMesh label = text("back", 6.5f, 4.5f);
		// Unlike box(), this collider keeps its default 1 by 1 size, so a ray hits it only within
		// 0.5 of (6.5, 4.5); the view's right edge is at 7.5.
		label.gameObject.AddComponent<BoxCollider>();
		label.tag = "back";
		BackButton back = label.gameObject.AddComponent<BackButton>();
		back.LoadLevel = load;
		back.ExitApplication = exit;
		back.msgbx = box;
		if (!exit) back.backtext = "Back";
	}

	/// <summary>An NGUI panel, hidden until shown, with a title, a message and yes and no buttons.</summary>
	static MessageBox messageBox()
	{
		GameObject panel = new GameObject("messagebox");
		MessageBox box = panel.AddComponent<MessageBox>();
		box.title = widget<UILabel>("title", panel);
		box.message = widget<UILabel>("message", panel);
		box.yes = widget<UIButton>("yes", panel);
		box.no = widget<UIButton>("no", panel);
		panel.SetActive(false);
		return box;
	}

	static GameObject make(string name, float x, float y)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	static GameObject box(string name, float x, float y)
	{
		GameObject go = make(name, x, y);
		go.tag = name;
		// raycast tests against this size: a ray hits when it falls within 1.5 in x and 0.6 in y
		// of the object's centre.
		go.AddComponent<BoxCollider>().size = new Vector3(3, 1.2f, 1);
		return go;
	}

	static TextMesh text(string name, float x, float y)
	{
		return make(name, x, y).AddComponent<TextMesh>();
	}

	/// <summary>An NGUI widget, in its panel when it has one.</summary>
	static T widget<T>(string name, GameObject parent) where T : Component, new()
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}

	static void sound(GameObject go, string clipName)
	{
		// A null name leaves the AudioSource without a clip, so Play prints its sound as (none);
		// results and the shops pass their clips through script fields instead.
		go.AddComponent<AudioSource>().clip = clipName == null ? null : clip(clipName);
	}

	static AudioClip clip(string name)
	{
		AudioClip made = new AudioClip();
		made.name = name;
		return made;
	}
}

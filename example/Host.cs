// The host example: plays Unity's part. It builds each scene and prefab from the objects the scripts
// look up, steps frames and passes on taps, button clicks and contacts.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEditor;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// Set by the first Start only, so a later Start skips the registrations and does not subscribe
	/// Build to sceneLoaded a second time, which would build each scene's objects twice.
	/// </summary>
	static bool _Ready;
	/// <summary>
	/// Objects the player is in contact with, in the order touched; Frames sends Stay messages to
	/// each every frame and drops entries that have come to compare equal to null.
	/// </summary>
	static List<GameObject> _Touching = new List<GameObject>();

	// Registers the prefabs and loads the Init scene.
	public static void Start()
	{
		if (!_Ready)
		{
			_Ready = true;
			// Screen-size code reads this from then on; Plugins.GetDensity, for one, gives 1080 /
			// 360 = 3.
			Screen.SetResolution(1080, 1920, true);
			// Each prefab is a builder run by Resources.Load of that name; the result is kept
			// after the first load, so one build serves every later load.
			Resources.Add("StagePanel", BuildStagePanel);
			Resources.Add("SoundManager", BuildSoundManager);
			Resources.Add("EffectDie", () => Make("EffectDie", null, typeof(Animator), typeof(AnimAutoDelete)));
			Resources.Add("EffectBubble", () => Make("EffectBubble", null, typeof(SpriteRenderer)));
			// The objects Build makes wake only after it returns, once their fields are set.
			SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
		}
		_Touching.Clear();
		// This only marks Init as pending: it is built at the start of the first Frames step, its
		// Start creates the managers in that frame, and Top is built one frame later.
		SceneManager.LoadScene(Config.Scene.Init);
	}

	// Steps n frames; contacts go on each frame while both colliders are on.
	public static void Frames(int n)
	{
		for (int i = 0; i < n; ++i)
		{
			// A copy is walked because null entries are removed from the list inside the loop.
			foreach (GameObject other in _Touching.ToArray())
			{
				if (other == null) _Touching.Remove(other);
				else Contact(other, "OnTriggerStay2D", "OnCollisionStay2D");
			}
			EditorApplication.Step();
		}
	}

	// Invokes the onClick of the n-th active Button on an object of that name, as a tap on it would.
	public static void Click(string name, int n = 1)
	{
		// n counts from 1: "click App 3" skips two buttons named App and takes the third; an n
		// past the number of matches gives null and the no button message.
		Button button = UnityEngine.Object.FindObjectsOfType<Button>().Where(b => b.name == name).Skip(n - 1).FirstOrDefault();
		// A button that is not interactable is only reported, never invoked.
		if (button == null) Console.WriteLine("no button " + name);
		else if (!button.interactable) Console.WriteLine(name + " is not interactable");
		else button.onClick.Invoke();
	}

	// The player starts touching the object.
	public static void Touch(string name)
	{
		GameObject other = GameObject.Find(name);
		if (other == null) { Console.WriteLine("no " + name); return; }
		// Touching the same name twice adds two entries, so Stay goes out twice a frame until
		// Leave has been called twice.
		_Touching.Add(other);
		// Enter goes out at once, within this call, not at the next frame.
		Contact(other, "OnTriggerEnter2D", "OnCollisionStay2D");
	}

	// The player stops touching the object.
	public static void Leave(string name)
	{
		// Matched by name among touched objects only, skipping destroyed ones; with duplicates the
		// earliest entry is taken.
		GameObject other = _Touching.Find(g => g != null && g.name == name);
		if (other == null) { Console.WriteLine("not touching " + name); return; }
		_Touching.Remove(other);
		Contact(other, "OnTriggerExit2D", "OnCollisionExit2D");
	}

	// A trigger gets trigger messages on both sides; otherwise a collision whose normal points to
	// the receiver.
	static void Contact(GameObject other, string trigger, string collision)
	{
		GameObject player = GameObject.Find("Player");
		Collider2D mine = player == null ? null : player.GetComponent<Collider2D>();
		Collider2D theirs = other.GetComponent<Collider2D>();
		// Without a Player holding an enabled Collider2D, or with the other's collider missing or
		// disabled, or the other inactive, nothing is sent and nothing is printed.
		if (mine == null || !mine.enabled || theirs == null || !theirs.enabled || !other.activeInHierarchy) return;
		// Only the other object's isTrigger decides; the player's own collider flag is not read.
		if (theirs.isTrigger)
		{
			player.SendMessage(trigger, theirs);
			other.SendMessage(trigger, mine);
		}
		else
		{
			// The normal points from the other object to the player with z dropped: player at
			// (0,0) and Wall at (6,-7) give (-6,7)/9.22 ≈ (-0.65,0.76); the other side gets it
			// negated.
			Vector2 normal = ((Vector2)(player.transform.position - other.transform.position)).normalized;
			player.SendMessage(collision, new Collision2D(theirs, new ContactPoint2D(normal)));
			other.SendMessage(collision, new Collision2D(mine, new ContactPoint2D(normal * -1)));
		}
	}

	// Prints the active scene's active objects with what a person would see of them.
	public static void Show()
	{
		// The alpha is 1 while FadeManager's image covers the screen black and 0 once a BlackIn
		// has finished.
		Console.WriteLine("Scene " + SceneManager.GetActiveScene().name + ", fade " + FadeManager.Instance.GetComponent<Image>().color.a);
		// Objects kept with DontDestroyOnLoad are not among these roots, so the persistent
		// managers are not printed.
		foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects()) Print(root, 0);
	}

	static void Print(GameObject go, int depth)
	{
		// Depth-first, two spaces per level; an inactive object returns before its children, so
		// its whole subtree is left out.
		if (!go.activeSelf) return;
		string line = new string(' ', depth * 2) + go.name + " " + go.transform.position;
		Text text = go.GetComponent<Text>();
		if (text != null) line += " \"" + text.text + "\"";
		Image image = go.GetComponent<Image>();
		if (image != null && image.sprite != null) line += " image " + image.sprite.name;
		SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
		if (sprite != null && sprite.sprite != null) line += " sprite " + sprite.sprite.name;
		Button button = go.GetComponent<Button>();
		if (button != null) line += button.interactable ? " [button]" : " [button, disabled]";
		Console.WriteLine(line);
		for (int i = 0; i < go.transform.childCount; ++i) Print(go.transform.GetChild(i).gameObject, depth + 1);
	}

	// A new object under parent, with the components.
	public static GameObject Make(string name, GameObject parent, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		// With worldPositionStays false the local position is kept, so positions set afterwards
		// are relative to the parent: Suction at (0,0) under Item sits at Item's (28,-3).
		if (parent != null) go.transform.SetParent(parent.transform, false);
		return go;
	}

	static GameObject MakeButton(string name, GameObject parent, UnityAction onClick)
	{
		GameObject go = Make(name, parent, typeof(Button));
		go.GetComponent<Button>().onClick.AddListener(onClick);
		return go;
	}

	static void Build(string name)
	{
		Debug.Log("Scene " + name);
		// Every name other than Init, Top and Select falls to BuildStage, so all stage scenes get
		// the one layout.
		switch (name)
		{
			case Config.Scene.Init: BuildInit(); break;
			case Config.Scene.Top: BuildTop(); break;
			case "Select": BuildSelect(); break;
			default: BuildStage(); break;
		}
	}

	static void BuildInit()
	{
		Make("Init", null, typeof(Init), typeof(AdInterstitial), typeof(AdMobBanner), typeof(GoogleAnalyticsV4));
	}

	static void BuildTop()
	{
		Top top = Make("Top", null, typeof(Top)).GetComponent<Top>();
		MakeButton("Setting", null, top.OnSound).AddComponent<Image>();
		MakeButton("Start", null, top.OnStart);
		MakeButton("Help", null, () => top.OnHelp(true));
		MakeButton("HelpClose", null, () => top.OnHelp(false));
		AppLink link = Make("AppLink", null, typeof(AppLink)).GetComponent<AppLink>();
		// Each lambda keeps its own type, so "click App 3" calls link.OnLink(2).
		foreach (int type in new[] { 0, 1, 2, 3 }) MakeButton("App", link.gameObject, () => link.OnLink(type));
	}

	static void BuildSelect()
	{
		Make("Manager", null, typeof(StageManager));
		GameObject view = Make("ScrollView", null, typeof(ScrollRect));
		// These fields are set before Select wakes: LoadPending raises BuildDepth around
		// sceneLoaded and runs WakeAll only after Build has returned.
		Select select = Make("Select", null, typeof(Select)).GetComponent<Select>();
		select.ScrollViewContent = (RectTransform)Make("Content", view, typeof(RectTransform)).transform;
		select.ScrollRect = view.GetComponent<ScrollRect>();
		select.PrevButton = MakeButton("Prev", null, select.OnPrevPage).GetComponent<Button>();
		select.NextButton = MakeButton("Next", null, select.OnNextPage).GetComponent<Button>();
		select.TitleText = Make("Title", null, typeof(Text)).GetComponent<Text>();
		select.IconBaby = Make("IconBaby", null);
		select.IconSelect = Make("IconSelect", null);
		MakeButton("Back", null, select.OnBack);
	}

	static GameObject BuildStagePanel()
	{
		// Built while Engine.BuildingAsset is set, as an asset rather than a scene object; of its
		// children only Baby is given to a StagePanel field.
		GameObject panel = Make("StagePanel", null, typeof(RectTransform), typeof(StagePanel));
		panel.GetComponent<StagePanel>().ImageBaby = Make("Baby", panel, typeof(Image)).GetComponent<Image>();
		Make("Lock", panel);
		GameObject unlock = Make("Unlock", panel, typeof(Button));
		Make("Text", unlock, typeof(Text));
		Make("Perfect", unlock);
		return panel;
	}

	static GameObject BuildSoundManager()
	{
		GameObject obj = Make("SoundManager", null, typeof(SoundManager));
		SoundManager sound = obj.GetComponent<SoundManager>();
		sound.BgmCurve = AnimationCurve.Linear(0, 0, 1, 1);
		// Each Bgm value gets one 60-second clip with Num 1 and each Se value a half-second clip
		// with Num 2.
		sound.PoolBgm = Pool(typeof(SoundManager.Bgm), "Bgm", 1, 60.0f);
		sound.PoolSe = Pool(typeof(SoundManager.Se), "Se", 2, 0.5f);
		Make("Bgm", obj);
		Make("Se", obj);
		return obj;
	}

	// One placeholder clip of sec seconds for each value of the enum.
	static SoundManager.SoundPool[] Pool(Type names, string kind, int num, float sec)
	{
		// Samples are 44100 × sec, mono at 44100 Hz: 60 s gives 2,646,000 and 0.5 s gives 22,050;
		// the clip name joins kind and the enum name, as "Se" + "Decide" = SeDecide.
		return Enum.GetNames(names).Select(n => new SoundManager.SoundPool { Clip = AudioClip.Create(kind + n, (int)(44100 * sec), 1, 44100, false), Num = num }).ToArray();
	}

	// One plain layout for every stage.
	static void BuildStage()
	{
		GameObject manager = Make("Manager", null, typeof(GameManager), typeof(PlayerManager), typeof(UIManager), typeof(WarpManager), typeof(StageManager));

		GameObject canvas = Make("Canvas", null, typeof(Clear), typeof(GameOver), typeof(Share), typeof(PopupUI));
		// UIManager gets the canvas before any Awake runs, as with Select.
		manager.GetComponent<UIManager>().Canvas = canvas;
		GameObject popup = Make("Popup", canvas);
		GameObject clear = Make("Clear", popup);
		MakeButton("Next", Make("Footer", clear), canvas.GetComponent<Clear>().OnNextStage);
		MakeButton("Menu", clear, canvas.GetComponent<Clear>().OnBackMenu);
		MakeButton("Share", clear, () => canvas.GetComponent<Share>().OnShare(1));
		// Six buttons share the name Link and there is no 5, so "click Link 5" calls OnLink(6).
		foreach (int number in new[] { 1, 2, 3, 4, 6, 7 }) MakeButton("Link", clear, () => canvas.GetComponent<Share>().OnLink(number));
		GameObject over = Make("GameOver", popup);
		MakeButton("Retry", over, canvas.GetComponent<GameOver>().OnRetry);
		// The popup and both its pages start inactive, so Show prints none of them until they are
		// switched on.
		foreach (GameObject go in new[] { popup, clear, over }) go.SetActive(false);

		GameObject tutorial = Make("CanvasTutorial", null, typeof(TutorialPopup), typeof(PopupUI));
		GameObject sign = Make("Popup", tutorial);
		// The child is named after the enum value, Help, the same value the Sign gimmick carries.
		Make(TutorialPopup.PopupType.Help.ToString(), sign);
		MakeButton("Close", sign, tutorial.GetComponent<TutorialPopup>().OnClose);
		sign.SetActive(false);

		GameObject cam = Make("Main Camera", null, typeof(Camera), typeof(CameraMove));
		cam.tag = "MainCamera";
		// An orthographic size of 9.6 gives a view 19.2 units high and, at 1080 by 1920, 10.8
		// wide, so BackGround1 at x 21.6 lies two view widths to the right.
		cam.GetComponent<Camera>().orthographicSize = 9.6f;
		cam.transform.position = new Vector3(0, 0, -10);
		GameObject back = Make("BackGround", cam);
		Make("BackGround0", back, typeof(SpriteRenderer));
		Make("BackGround1", back, typeof(SpriteRenderer)).transform.localPosition = new Vector3(21.6f, 0, 0);
		Make("Wave", cam, typeof(SpriteRenderer));

		GameObject player = Make("Player", null, typeof(Player), typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Animator));
		// The tag is the enum name, the string GimmickBase.IsHitPlayer compares collider tags
		// against.
		player.tag = Define.Tag.Player.ToString();
		player.GetComponent<Animator>().enabled = false;
		Player script = player.GetComponent<Player>();
		// These loads give blank sprites named after the path, which is the name Show prints.
		script.NormalImage = Resources.Load<Sprite>("game_image_chara_normal");
		script.SwimImage = Resources.Load<Sprite>("game_image_chara_swim");
		Make("Sprite", player, typeof(SpriteRenderer), typeof(Animator), typeof(PlayerAnim)).GetComponent<SpriteRenderer>().sprite = script.NormalImage;

		Make("Bubble", null, typeof(Bubble));
		Make("Water", null, typeof(MeshRenderer), typeof(TextureScroll)).GetComponent<TextureScroll>().Speed = new Vector2(0.1f, 0);

		// The gimmicks ahead of the player along x, and last the goal.
		GameObject bg = Make("Bg", null);
		// Wall, Dossun and Item are the solid gimmicks, so touching them sends collision messages;
		// the others send trigger messages.
		Gimmick("Wall", bg, 6, -7, Define.Tag.Bg, false).layer = 8;
		Gimmick("Bane", bg, 10, -4, Define.Tag.Bane, true, typeof(GimmickBane)).GetComponent<GimmickBane>().Power = 10;
		// Both gates get No 1 and so form one pair; each registers with WarpManager in its Start.
		Gimmick("WarpIn", bg, 14, 0, Define.Tag.Warp, true, typeof(GimmickWarp)).GetComponent<GimmickWarp>().No = 1;
		Gimmick("WarpOut", bg, 20, 3, Define.Tag.Warp, true, typeof(GimmickWarp)).GetComponent<GimmickWarp>().No = 1;
		Gimmick("Dossun", bg, 24, 6, Define.Tag.Dossun, false, typeof(GimmickBase));
		GameObject item = Gimmick("Item", bg, 28, -3, Define.Tag.Untagged, false, typeof(Rigidbody2D));
		// Zero gravity keeps the Item's Rigidbody2D from falling away from its place.
		item.GetComponent<Rigidbody2D>().gravityScale = 0;
		// Suction is a trigger child at the Item's own position with a radius of 3 units.
		Gimmick("Suction", item, 0, 0, Define.Tag.Suction, true, typeof(Suction)).GetComponent<CircleCollider2D>().radius = 3;
		Gimmick("Sign", bg, 32, 0, Define.Tag.Untagged, true, typeof(TutorialGimmick)).GetComponent<TutorialGimmick>().Type = TutorialPopup.PopupType.Help;
		Gimmick("MiddleDeadZone", bg, 36, -3, Define.Tag.MiddleDeadZone, true);
		Gimmick("Dead", bg, 40, -9, Define.Tag.Dead, true);
		// The Goal comes last, at x 44, after the dead zones at 36 and 40.
		Gimmick("Goal", bg, 44, 0, Define.Tag.Goal, true);
	}

	static GameObject Gimmick(string name, GameObject parent, float x, float y, Define.Tag tag, bool trigger, params Type[] components)
	{
		// A CircleCollider2D is always appended after the given components, so every gimmick has
		// the collider Contact needs and the isTrigger set below.
		GameObject go = Make(name, parent, components.Append(typeof(CircleCollider2D)).ToArray());
		go.transform.localPosition = new Vector3(x, y, 0);
		go.tag = tag.ToString();
		go.GetComponent<CircleCollider2D>().isTrigger = trigger;
		return go;
	}
}

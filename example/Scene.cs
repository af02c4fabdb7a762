// The start: does Unity's part and no more. Builds one scene holding every script of src/, wired as the
// editor would, runs its first frame, then runs one command a line from standard input, a frame after
// each: click NAME, mouse X Y, send NAME METHOD [ARG], key KEY, wait SECONDS, show [NAME].
using System;
using System.Linq;
using UnityEngine;

public static class Scene
{
	/// <summary>
	/// Builds the scene and runs its first frame, then reads lines until input ends. Scripts' own
	/// exceptions are printed by the engine's message dispatch, so the catch here gets what the
	/// host itself throws. For example, "mouse 10" with no Y fails on words[2] and prints "cannot
	/// run mouse 10: " with the message, and the loop goes on.
	/// </summary>
	static void Main()
	{
		Build();
		for(string line; (line = Console.ReadLine()) != null;)
		{
			try
			{
				Command(line);
			}
			catch(Exception e)
			{
				Console.WriteLine("cannot run " + line + ": " + e.Message);
			}
		}
	}

	/// <summary>
	/// The object is active by default. While Player.Load is building, SetActive wakes no script.
	/// Load later wakes only active roots and their active children, so an object made inactive
	/// keeps its scripts asleep until something activates it.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.parent = parent?.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		go.SetActive(active);
		return go;
	}

	// Shows a placeholder sprite named after the object.
	static GameObject Picture(GameObject go, float alpha = 1)
	{
		// Alpha 0, as given to the bubbles and the water drops, keeps a sprite in place but
		// invisible.
		var renderer = go.AddComponent<SpriteRenderer>();
		renderer.sprite = Art(go.name);
		renderer.color = new Color(1, 1, 1, alpha);
		return go;
	}

	// A collider: what a tap or a contact needs.
	static GameObject Tappable(GameObject go, bool on = true)
	{
		// With on false, the collider exists but Command refuses a click on the object until
		// something enables the collider.
		go.AddComponent<BoxCollider2D>().enabled = on;
		return go;
	}

	static Sprite Art(string name) => new Sprite { name = name };
	/// <summary>
	/// Names run from 0, e.g. Arts("Tutorial", 4) gives Tutorial0 to Tutorial3.
	/// </summary>
	static Sprite[] Arts(string name, int count) => Enumerable.Range(0, count).Select(i => Art(name + i)).ToArray();
	static AudioClip Clip(string name) => new AudioClip { name = name };
	/// <summary>
	/// Fills three slots by cycling the given objects: Three(a) gives a, a, a and Three(a, b) gives
	/// a, b, a. Setting the same object twice to the same state wakes nothing a second time.
	/// </summary>
	static GameObject[] Three(params GameObject[] slots) => Enumerable.Range(0, 3).Select(i => slots[i % slots.Length]).ToArray();

	/// <summary>
	/// Touch enables its first list and then disables its second, so an object in both lists ends
	/// up disabled.
	/// </summary>
	static void Lists(GameObject go, GameObject[] enable, GameObject[] disable)
	{
		var touch = go.AddComponent<Touch>();
		touch.ObjectsToEnable = enable;
		touch.ObjectsToDisable = disable;
	}

	/// <summary>
	/// Everything is made inside the Load callback, so each script's Awake and OnEnable come only
	/// after all its fields here are set. Load also clears the previous scene, which lets each test
	/// call Build again. The closing Frame sends Start and then Update.
	/// </summary>
	public static void Build()
	{
		Player.Load("GameScene", () =>
		{
			var cam = Make("MainCamera", tag: "MainCamera");
			cam.AddComponent<Camera>();
			var tutorial = Make("Tutorial");
			tutorial.AddComponent<SpriteRenderer>();
			var hint = Picture(Make("Hint", null, 0, 3));
			var next = Tappable(Picture(Make("Next", null, 2, -4, false)));
			var btRemover = Picture(Make("BottleRemover", null, -2, -2, false));

			// The tools, each with a contact child that touches the bubbles.
			var scrubber = Tappable(Picture(Make("Scrubber", null, 1.5f, -3)));
			scrubber.AddComponent<AudioSource>().clip = Clip("Scrub");
			// With no x or y, the tip sits at its tool's position and follows it, since a child's
			// world position is its parent's plus its own.
			var scrubberTip = Tappable(Make("ScrubberTip", scrubber, tag: "Scrubber"));
			// Half transparent and with its collider off, the shower cannot be tapped at first.
			var shower = Tappable(Picture(Make("Shower", null, -1.5f, -3), 0.5f), false);
			var showerTip = Tappable(Make("ShowerTip", shower, tag: "Shower"));
			var showerEffect = Picture(Make("ShowerEffect", shower, active: false));
			var towel = Tappable(Picture(Make("Towel", null, 0, -3.5f), 0.5f), false);
			var plucker = Tappable(Picture(Make("Plucker", null, 1, -2, false)));
			var pluck = Tappable(Make("Pluck", plucker));
			pluck.AddComponent<AudioSource>().enabled = false;
			// The three contacts share one ClearingSpeed and the same Next, Hint and BottleRemover
			// objects.
			foreach(var tip in new[] { scrubberTip, showerTip, pluck })
			{
				var contact = tip.AddComponent<Scrubber>();
				contact.ClearingSpeed = 0.25f;
				contact.Next = next;
				contact.Tu = hint;
				contact.BtRemover = btRemover;
			}
			// Tapping a tool enables its own contact and disables the others, so only the chosen
			// tool's contact is active.
			Lists(scrubber, Three(scrubberTip), Three(showerTip));
			Lists(shower, Three(showerTip), Three(scrubberTip));
			Lists(towel, Three(towel), Three(scrubberTip, showerTip));
			Lists(plucker, Three(pluck), Three(scrubberTip, showerTip));

			// NailCollider0 to NailCollider2 stand at x -1, 0 and 1, all with colliders off.
			var nailColliders = Enumerable.Range(0, 3).Select(i => Tappable(Make("NailCollider" + i, null, i - 1, 1), false)).ToArray();
			var bubble = Tappable(Make("Bubble"));
			// Bubble1 to Bubble5 stand at x -2 to 2 under Bubble, invisible and tagged Bubble.
			for(int i = 1; i <= 5; i++) Tappable(Picture(Make("Bubble" + i, bubble, i - 3, 0, tag: "Bubble"), 0));
			// Tapping Bubble enables NailCollider0 and disables NailCollider1 and NailCollider2.
			Lists(bubble, Three(nailColliders[0]), Three(nailColliders[1], nailColliders[2]));

			var gm = Make("GameManager").AddComponent<GameManager>();
			gm.ShowerObj = shower;
			gm.ShowerEffect = showerEffect;
			gm.WaterDrops = Picture(Make("WaterDrops"), 0);
			gm.ClearingSpeed = 0.25f;
			gm.TutorialSprt = Arts("Tutorial", 4);
			gm.Tutorial = tutorial;
			gm.ScrubberObj = scrubber;
			gm.TowelObj = towel;
			gm.WaitingCount = 3;
			gm.Scene2Btn = Tappable(Picture(Make("Scene2Btn", null, 2, 4, false)));
			gm.NailPolishError = nailColliders;
			gm.Bubble = bubble;
			gm.FootWearUpper = Arts("FootWearUpper", 3);
			gm.FootWearLower = Arts("FootWearLower", 3);
			gm.FootWearUpperObj = Picture(Make("FootWearUpper"));
			gm.FootWearLowerObj = Picture(Make("FootWearLower"));
			gm.Tattoos = Arts("Tattoo", 3);
			gm.TattooObj = Picture(Make("Tattoo"));
			gm.BtRemover = btRemover;
			gm.PluckerObj = plucker;
			// FootIcon1 to FootIcon3 stand at x -1, 0 and 1 and start inactive.
			gm.FootIcons = Enumerable.Range(1, 3).Select(i => Tappable(Picture(Make("FootIcon" + i, null, i - 2, -4, false)))).ToArray();
			gm.DustFoot = Picture(Make("DustFoot"));
			gm.fireworksOnce = true;

			// Nails: a star on each main nail, named by its index, and two small previews.
			var nailPanel = Make("NailPolish");
			var np = nailPanel.AddComponent<NailPolishAndPattern>();
			var nails = Make("Nails", nailPanel);
			np.MainNail = Enumerable.Range(0, 5).Select(i => Picture(Make("MainNail" + i, nails, i - 2, 1, false))).ToArray();
			np.MainPattern = Enumerable.Range(0, 5).Select(i => Picture(Make("MainPattern" + i, nails, i - 2, 1, false))).ToArray();
			// Each component is disabled, so the engine sends it neither Start nor Update until it
			// is enabled. Pos lies 0.2 above the nail, e.g. MainNail0 at (-2, 1) gets (-2, 1.2).
			foreach(var nail in np.MainNail)
			{
				var cut = nail.AddComponent<NailsRePOsitionAfterCut>();
				cut.enabled = false;
				cut.Nail = nail;
				cut.Pos = nail.transform.localPosition + new Vector3(0, 0.2f, 0);
				cut.Rot = new Vector3(0, 0, 5);
				cut.Scale = new Vector3(0.9f, 0.9f, 1);
			}
			// The stars are named "0" to "4", the names a click takes, e.g. "click 3". Find
			// returns the first object with a name, so these names must stay unique in the scene.
			for(int i = 0; i < 5; i++) Tappable(Make(i.ToString(), nails, i - 2, 2)).AddComponent<StarTouch>();
			// Preview sits at (0, -1) under the panel, so SmallNail0, at local (-1, 0), lands at
			// world (-1, -1).
			var small = Make("SmallNails", Make("Preview", nailPanel, 0, -1));
			np.SmallNail = new[] { Picture(Make("SmallNail0", small, -1, 0, false)), Picture(Make("SmallNail1", small, 1, 0, false)) };
			np.SmallPattern = new[] { Picture(Make("SmallPattern0", small, -1, 0, false)), Picture(Make("SmallPattern1", small, 1, 0, false)) };
			np.NailPolishs = Arts("Polish", 4);
			np.Patterns = Arts("Pattern", 4);
			np.ObjForAlphaChange = new[] { Picture(Make("Polishes", nailPanel, 0, -2, false)), Picture(Make("Patterns", nailPanel, 0, -3, false)) };
			np.Next = next;
			np.TattooIcon = Tappable(Picture(Make("TattooIcon", null, -2, -4, false)));
			np.ChappalIcon = Tappable(Picture(Make("ChappalIcon", null, 0, -4, false)));
			// Tapping Next shows the polishes, the patterns and the nails, and hides the plucker,
			// the bottle remover and Next itself.
			Lists(next, new[] { np.ObjForAlphaChange[0], np.ObjForAlphaChange[1], nails }, Three(plucker, btRemover, next));

			// The continue menu, its ads and links.
			Make("AdmobManager", tag: "AdmobManager").AddComponent<AdmobManager>().InterstitialId = "interstitial";
			var foreground = Picture(Make("Foreground"));
			foreground.AddComponent<Animator>();
			foreground.AddComponent<ForegroundScript>();
			// FindGameObjectWithTag matches only active objects, so the menu can be found by this
			// tag only while it is active.
			var menuObject = Make("ContinueMenu", tag: "ContinueMenu");
			var menu = menuObject.AddComponent<ContinueMenuScript>();
			menu.Foreground = foreground;
			menu.ContinueButton = Tappable(Picture(Make("ContinueButton", menuObject, 0, -1)));
			menu.ContinueButton.AddComponent<ContinueButtonScript>();
			menu.MoreButton = Tappable(Picture(Make("MoreButton", menuObject, 0, -2)));
			menu.GameButton3 = Tappable(Picture(Make("GameButton3", menuObject, -1, 1)));
			menu.GameButton3.AddComponent<GameURLScript>();
			menu.GameButton4 = Tappable(Picture(Make("GameButton4", menuObject, 1, 1)));
			menu.GameButton4.AddComponent<GameURLScript>();
			menu.Progressbar = Picture(Make("Progressbar", menuObject, 0, -3, false));
			menu.Progressbar.transform.localScale = new Vector3(4, 0.2f, 1);

			// Buttons along the top.
			var sound = Tappable(Picture(Make("SoundManager", null, 2, 4.5f)));
			sound.AddComponent<AudioSource>();
			var soundManager = sound.AddComponent<SoundManager>();
			soundManager.On = Art("SoundOn");
			soundManager.Off = Art("SoundOff");
			soundManager.MenuSound = Clip("MenuSound");
			var save = Tappable(Picture(Make("Save", null, -2, 4.5f)));
			var share = Tappable(Picture(Make("Share", null, 0, 4.5f)));
			save.AddComponent<AudioSource>().clip = Clip("CameraClick");
			var photo = save.AddComponent<Save>();
			photo.MainCamera = cam.transform;
			photo.FlashLight = Picture(Make("FlashLight", active: false));
			// Save and Share each hide the other and the sound button.
			photo.ObjectsToDisable = new[] { share, sound };
			photo.sprt = Art("Save");
			var sharing = share.AddComponent<Share>();
			sharing.ObjectsToDisable = new[] { save, sound };
			sharing.sprt = Art("Share");

			Make("PressOnBack").AddComponent<PressOnBack>();
			Make("PLayerPrefsInitialization").AddComponent<PLayerPrefsInitialization>();
			var spark = Make("Spark").AddComponent<Spark>();
			spark.SparkChild = Picture(Make("SparkChild", spark.gameObject, active: false));
			spark.SparkPosition = new[] { new Vector2(-1, 2), new Vector2(1, 0), new Vector2(0, -2) };
		});
		Player.Frame();
	}

	/// <summary>
	/// Empty words are dropped, so extra spaces do no harm. A blank line does nothing and runs no
	/// frame.
	/// </summary>
	public static void Command(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0) return;
		GameObject go = null;
		// Click, send and show look up their name among inactive objects too. An unknown name
		// prints a line and runs no frame. Show with no name leaves go null.
		if(new[] { "click", "send", "show" }.Contains(words[0]) && words.Length > 1 && !(go = GameObject.Find(words[1])))
		{
			Console.WriteLine("no object named " + words[1]);
			return;
		}
		switch(words[0])
		{
			case "click":
				// A tap reaches only an active object with an enabled collider.
				var collider = go.GetComponent<Collider2D>();
				// The collider lookup also finds BoxCollider2D. DontRequireReceiver keeps quiet
				// when no script has OnMouseDown. An inactive FootIcon1 prints "FootIcon1 cannot
				// be tapped".
				if(go.activeInHierarchy && collider && collider.enabled) go.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
				else Console.WriteLine(go.name + " cannot be tapped");
				break;
			case "mouse":
				// These are screen pixels on the 480 by 800 screen. With the camera at the origin
				// and size 5, one pixel is 10/800 = 0.0125 units, so "mouse 240 400" maps to world
				// (0, 0).
				Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
				break;
			case "send":
				// The argument stays a string until the engine converts it to the parameter's
				// type: "2" becomes 2 for an int, and a name becomes that object's component for a
				// component type. If no script has the method, a line is printed.
				go.SendMessage(words[2], words.Length > 3 ? words[3] : null);
				break;
			case "key":
				// The key is held for exactly one frame, then released. Returning skips the extra
				// frame at the end. Only Escape parses.
				Input.held.Add(Enum.Parse<KeyCode>(words[1]));
				Player.Frame();
				Input.held.Clear();
				return;
			case "wait":
				// The half-frame margin absorbs float rounding, so "wait 1" runs exactly 30
				// frames: after 29 frames, 58/60 is below 59/60. No extra frame follows.
				Player.Wait(float.Parse(words[1]));
				return;
			case "show":
				// With no name, this prints every object still in the scene, in the order it was
				// made.
				foreach(var shown in go ? new[] { go } : GameObject.all.ToArray()) Console.WriteLine(Describe(shown));
				break;
			default:
				Console.WriteLine("unknown command " + words[0]);
				return;
		}
		// Click, mouse, send and show each end with one frame, so their effects can show on the
		// next command.
		Player.Frame();
	}

	static string Describe(GameObject go)
	{
		var t = go.transform;
		// Position is world position and rotation is only the z angle. For example: "Hint active
		// position (0, 3, 0) rotation 0 scale (1, 1, 1) sprite Hint alpha 1".
		string line = go.name + (go.activeInHierarchy ? " active" : " inactive") + " position " + t.position + " rotation " + t.eulerAngles.z.ToString("0.##") + " scale " + t.localScale;
		var renderer = go.GetComponent<SpriteRenderer>();
		if(renderer) line += " sprite " + (renderer.sprite ? renderer.sprite.name : "none") + " alpha " + renderer.color.a.ToString("0.##");
		var collider = go.GetComponent<BoxCollider2D>();
		if(collider) line += " collider " + (collider.enabled ? "on" : "off") + " center " + collider.center;
		var audio = go.GetComponent<AudioSource>();
		// A missing clip leaves its name empty.
		if(audio) line += " audio " + (audio.enabled ? "on" : "off") + (audio.isPlaying ? " playing " : " silent ") + audio.clip?.name + " volume " + audio.volume;
		var animator = go.GetComponent<Animator>();
		if(animator) line += " animator speed " + animator.speed;
		var camera = go.GetComponent<Camera>();
		if(camera) line += " camera size " + camera.orthographicSize;
		return line;
	}
}

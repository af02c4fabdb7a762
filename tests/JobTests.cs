/*
 * Drives each job through the scene by handing Run pointer moves, clicks, key presses, waits and
 * named messages, then reads the result back as positions, alphas, sprites, active flags,
 * PlayerPrefs and printed lines. The tools unlock in a chain, Scrubber then Shower then Towel, so
 * a later test first repeats the sends that unlock the tool it checks.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One test for each of the game's jobs, through the scene as the start builds it.
public class JobTests : GameTest
{
	[Fact]
	public void ScrubFollowsThePointerClampedAndUnlocksTheShowerWithFireworksOnce()
	{
		Run("mouse 0 0");
		Run(4, "send GameManager Scrubber");
		// The pointer sits at the origin, yet the scrubber ends at (-2, -4.5), so its position is
		// held inside limits rather than copied from the pointer.
		AssertAt("Scrubber", -2, -4.5f);
		Assert.Equal(1, Alpha("Shower"));
		Assert.True(Get<BoxCollider2D>("Shower").enabled);
		// Four Scrubber sends still leave exactly one firework clone, so the unlock effect fires
		// once and not on every send.
		Assert.Single(GameObject.all, g => g.name == "CFX_Firework(Clone)");
	}

	[Fact]
	public void ShowerFadesInTheDropsThenUnlocksTheTowelAndPutsTheScrubberBack()
	{
		Run("mouse 0 0");
		Run(3, "send GameManager Scrubber");
		Run("send GameManager ShowerDown");
		Assert.True(Active("ShowerEffect"));
		Assert.Equal(17, Get<BoxCollider2D>("Bubble1").center.x);
		// Three Shower sends bring the drops to 0.75 and leave the towel locked; the fourth send
		// on the next Run is the one that unlocks it.
		Run(3, "send GameManager Shower");
		Assert.Equal(0.75f, Alpha("WaterDrops"), 3);
		Assert.False(Get<BoxCollider2D>("Towel").enabled);
		Run("send GameManager Shower", "send GameManager ShowerUp");
		Assert.Equal(1, Alpha("Towel"));
		Assert.True(Get<BoxCollider2D>("Towel").enabled);
		Assert.False(Active("ShowerEffect"));
		AssertAt("Scrubber", 1.5f, -3);
	}

	[Fact]
	public void TowelFadesOutTheDropsAndDustThenShowsScene2AndPutsTheToolsBack()
	{
		Run("mouse 0 0");
		Run(3, "send GameManager Scrubber");
		// Four Shower sends, as traced in the test above, unlock the towel before it is used.
		Run(4, "send GameManager Shower");
		Run("send GameManager Towel");
		// The first Towel send already puts the shower back and hides the bubble, while the Scene2
		// button stays hidden until the towel work is done.
		AssertAt("Shower", -1.5f, -3);
		Assert.False(Active("Bubble"));
		Assert.False(Active("Scene2Btn"));
		// Four Towel sends in all fade the drops to at most 0.01 and the dust to zero, and only
		// then does Scene2 open.
		Run(3, "send GameManager Towel");
		Assert.True(Alpha("WaterDrops") <= 0.01f);
		Assert.True(Alpha("DustFoot") <= 0);
		Assert.True(Active("Scene2Btn"));
		Assert.True(Get<BoxCollider2D>("NailCollider2").enabled);
		Assert.False(Active("FootWearUpper"));
		AssertAt("Towel", 0, -3.5f);
	}

	[Fact]
	public void BubblesFoamAndFadeAndFivePluckedOpenNext()
	{
		// The scrubber tip must foam the bubble before plucking counts, so the messages go in this
		// order; entering the bubble turns the pluck sound on.
		Run("send ScrubberTip OnTriggerStay2D Bubble1", "send GameManager BottleRemover", "send Pluck OnTriggerEnter2D Bubble1");
		Assert.True(Get<AudioSource>("Pluck").enabled);
		Run("send Pluck OnTriggerStay2D Bubble1");
		// One stay on a foamed bubble leaves its alpha at 0.25.
		Assert.Equal(0.25f, Alpha("Bubble1"));
		Run("send ShowerTip OnTriggerStay2D Bubble1", "send Pluck OnTriggerExit2D Bubble1");
		// Leaving the bubble turns the pluck sound off again.
		Assert.False(Get<AudioSource>("Pluck").enabled);
		Run("mouse 0 0", "send GameManager Plucker");
		// Four plucked bubbles remove Bubble1 but keep Next hidden; the fifth is the one that
		// opens it.
		for(int i = 1; i <= 4; i++) Run("send Pluck OnTriggerStay2D Bubble" + i);
		Assert.Null(Find("Bubble1"));
		Assert.False(Active("Next"));
		Run("send Pluck OnTriggerStay2D Bubble5");
		Assert.True(Active("Next"));
		AssertAt("Plucker", 1, -2);
		Assert.Equal(0.33f, Alpha("BottleRemover"), 3);
		Assert.False(Active("Hint"));
		// The firework count is read from the printed Instantiate lines, so it includes every
		// firework made since the start.
		Assert.Equal(6, Printings("Instantiate CFX_Firework"));
	}

	[Fact]
	public void BottleRemoverBringsThePluckerThatFollowsThePointerUnclamped()
	{
		Run("send GameManager BottleRemover");
		Assert.True(Active("BottleRemover"));
		Assert.All(new[] { "Shower", "Scrubber", "Towel", "Scene2Btn" }, tool => Assert.False(Active(tool)));
		Run("mouse 0 0", "send GameManager Plucker");
		AssertAt("Plucker", -3, -5);
		// Choosing the plucker switches the tutorial to its third sprite.
		Assert.Equal("Tutorial3", Sprite("Tutorial"));
	}

	[Fact]
	public void FootwearDressesTheFootAndShowsTheBubbleWiredToTheNails()
	{
		Run("send GameManager Towel", "send GameManager FootWear 2", "send GameManager FootIcon");
		Assert.Equal("FootWearUpper1", Sprite("FootWearUpper"));
		Assert.Equal("FootWearLower1", Sprite("FootWearLower"));
		Assert.True(Active("FootIcon3"));
		Assert.True(Active("Bubble"));
		// The bubble's Touch lists the NailCollider2 object first among the objects it disables.
		Assert.Same(Find("NailCollider2"), Get<Touch>("Bubble").ObjectsToDisable[0]);
	}

	[Fact]
	public void TattooShowsItsSpriteAndTheBubble()
	{
		Run("send GameManager Towel", "send GameManager Tattoo 3");
		// The argument 3 picks sprite Tattoo2, one lower, just as FootWear 2 picked the sprites
		// ending in 1.
		Assert.Equal("Tattoo2", Sprite("Tattoo"));
		Assert.True(Active("Bubble"));
	}

	[Fact]
	public void TappingANailsStarMakesItTheCurrentNailInThePreview()
	{
		Run("click 3");
		// Tapping star 3 saves "3" as the current nail, and the preview's first small nail and
		// pattern take that nail's sprites.
		Assert.Equal("3", PlayerPrefs.GetString("CurrentNail"));
		Assert.Equal("MainNail3", Sprite("SmallNail1"));
		Assert.Equal("MainPattern3", Sprite("SmallPattern1"));
	}

	[Fact]
	public void PolishThenPatternPaintTheCurrentNailAndShowAWiredNext()
	{
		Run("click 3", "send NailPolish NailPolish 1");
		Assert.Equal("Polish1", Sprite("MainNail3"));
		Assert.Equal("Polish1", Sprite("SmallNail1"));
		// Painting also tilts the main nail to 5 degrees, and Next stays hidden until a pattern
		// follows.
		Assert.Equal(5, Find("MainNail3").transform.eulerAngles.z);
		Assert.False(Active("Next"));
		Run("send NailPolish NailPattern 2");
		Assert.Equal("Pattern2", Sprite("MainPattern3"));
		Assert.Equal("Pattern2", Sprite("SmallPattern1"));
		// Applying the pattern hides the plain main nail, and Next then moves on to tattoos and
		// hides the polishes and preview.
		Assert.False(Active("MainNail3"));
		Run("click Next");
		Assert.True(Active("TattooIcon"));
		Assert.False(Active("Polishes"));
		Assert.False(Active("Preview"));
	}

	[Fact]
	public void ContinueMenuShowsItsButtonsOnceTheBarHasFilled()
	{
		// The start has already asked for one interstitial before any step runs.
		Assert.Equal(1, Printings("ad: interstitial"));
		Run("send ContinueMenu StartCountDown", "wait 5");
		// Halfway through the ten seconds the bar's x scale is about 2, and the buttons stay
		// hidden.
		Assert.InRange(Find("Progressbar").transform.localScale.x, 1.5f, 2.5f);
		Assert.False(Active("ContinueButton"));
		Run("wait 5.1");
		Assert.True(Active("ContinueButton"));
		Assert.True(Active("GameButton4"));
		Assert.False(Active("Progressbar"));
		// Filling the bar shows the buttons, hides the bar and asks for a second interstitial;
		// continuing asks for a third.
		Assert.Equal(2, Printings("ad: interstitial"));
		Run("click ContinueButton", "send Foreground ShowElements");
		Assert.False(Active("ContinueMenu"));
		Assert.Equal(0, Get<Animator>("Foreground").speed);
		Assert.Equal(3, Printings("ad: interstitial"));
	}

	[Fact]
	public void GameButtonOpensItsStorePage()
	{
		Run("send ContinueMenu ShowElements", "click GameButton3");
		// The store address is built from the tapped button's name.
		Assert.Contains("OpenURL market://details?id=GameButton3", Printed);
	}

	[Fact]
	public void PhotoSavesAScreenshotAndFlashesTheCameraBack()
	{
		// The sound toggle is set on so the save click is heard.
		PlayerPrefs.SetString("OnOffToggle", "On");
		Run("click Save");
		AssertPng(Path.Combine(folder, "Car_Wash_1.png"));
		Assert.True(Get<AudioSource>("Save").isPlaying);
		Assert.False(Active("Share"));
		Run("wait 0.6");
		// After 0.6 seconds the camera is tilted to -18.1 degrees and zoomed out to 7.5 under a
		// flash; one second later it is back at 0 degrees and size 5, and Share shows again.
		Assert.Equal(-18.1f, Find("MainCamera").transform.eulerAngles.z, 3);
		Assert.Equal(7.5f, Get<Camera>("MainCamera").orthographicSize);
		Assert.True(Active("FlashLight"));
		Run("wait 1");
		Assert.Equal(0, Find("MainCamera").transform.eulerAngles.z, 3);
		Assert.Equal(5, Get<Camera>("MainCamera").orthographicSize);
		Assert.True(Active("Share"));
		Assert.Equal(1, PlayerPrefs.GetInt("PhotoFrame"));
	}

	[Fact]
	public void ShareWritesAPngAndSendsItAsImagePng()
	{
		Run("click Share");
		// Sharing writes exactly one png into the folder, and the intent printed afterwards points
		// at that file.
		string file = Assert.Single(Directory.GetFiles(folder, "*.png"));
		AssertPng(file);
		Assert.Contains("putExtra(android.content.Intent.EXTRA_STREAM, android.net.Uri.parse(file://" + file + "))", Printed);
		Assert.Contains("setType(image/png)", Printed);
		Assert.Contains("startActivity", Printed);
		Assert.True(Active("Save"));
		Assert.Equal("Share", Sprite("Share"));
	}

	[Fact]
	public void MusicStartsAfterFourSecondsAndATapTurnsItOff()
	{
		// At 3.8 seconds the music is still silent; by 4.2 it plays.
		Run("wait 3.8");
		Assert.False(Get<AudioSource>("SoundManager").isPlaying);
		Run("wait 0.4");
		Assert.True(Get<AudioSource>("SoundManager").isPlaying);
		Run("click SoundManager");
		Assert.False(Get<AudioSource>("SoundManager").isPlaying);
		Assert.Equal("SoundOff", Sprite("SoundManager"));
	}

	[Fact]
	public void EscapeLoadsPlaySceneKeepingOnlyTheSoundManager()
	{
		Run("key Escape");
		Assert.Equal("PlayScene", Application.loadedLevelName);
		// Only the sound manager survives the load, at volume 1, and loading Nails sets it back to
		// 0.5.
		Assert.Equal(new[] { "SoundManager" }, GameObject.all.Select(g => g.name));
		Assert.Equal(1, Get<AudioSource>("SoundManager").volume);
		Application.LoadLevel("Nails");
		Assert.Equal(0.5f, Get<AudioSource>("SoundManager").volume);
	}

	[Fact]
	public void SparkleVisitsEachPositionThenGoes()
	{
		// The spark is at (-1, 2) after 0.6 seconds, at (1, 0) half a second later, and destroyed
		// 1.2 seconds after that.
		Run("wait 0.6");
		Assert.True(Active("SparkChild"));
		AssertAt("Spark", -1, 2);
		Run("wait 0.5");
		AssertAt("Spark", 1, 0);
		Run("wait 1.2");
		Assert.Null(Find("Spark"));
	}

	[Fact]
	public void CountersAreResetWhenTheSceneStarts()
	{
		// Nonzero counters are saved first so that Scene.Build can be seen to reset them to zero.
		PlayerPrefs.SetInt("PolishCount", 4);
		PlayerPrefs.SetInt("CollCount", 2);
		Scene.Build();
		Assert.Equal(0, PlayerPrefs.GetInt("PolishCount"));
		Assert.Equal(0, PlayerPrefs.GetInt("CollCount"));
	}
}

/*
 * Checks the edge cases under the jobs: a locked tool refuses taps, a hidden menu stops its
 * countdown, the sound choice is saved across a rebuild, a bad footwear number fails without
 * change, and polish and pattern replace each other.
 */
using UnityEngine;
using Xunit;

// The rules, branches and error paths that the jobs rest on.
public class RuleTests : GameTest
{
	[Fact]
	public void ALockedToolCannotBeTappedAndATapSwapsTheContacts()
	{
		// Two Scrubber sends leave the shower locked at half alpha; the third send unlocks it, and
		// from then on each tool tap swaps which tip is active.
		Run(2, "send GameManager Scrubber");
		Run("click Shower");
		Assert.Contains("Shower cannot be tapped", Printed);
		Assert.Equal(0.5f, Alpha("Shower"));
		Assert.True(Active("ScrubberTip"));
		Run("send GameManager Scrubber", "click Shower");
		Assert.True(Active("ShowerTip"));
		Assert.False(Active("ScrubberTip"));
		Run("click Scrubber");
		Assert.True(Active("ScrubberTip"));
		Assert.False(Active("ShowerTip"));
	}

	[Fact]
	public void HidingTheMenuBeforeItsTenSecondsKeepsTheButtonsAway()
	{
		// Hiding at five seconds and resetting keeps the buttons away even after eleven seconds.
		Run("send ContinueMenu StartCountDown", "wait 5", "send ContinueMenu Hide", "wait 6", "send ContinueMenu reset");
		Assert.False(Active("ContinueButton"));
		Assert.False(Active("Progressbar"));
		Run("send ContinueMenu StartCountDown", "wait 9.9");
		// A fresh countdown has the bar near 4 at 9.9 seconds, and the buttons appear by 10.1.
		Assert.Equal(4, Find("Progressbar").transform.localScale.x, 1);
		Assert.False(Active("ContinueButton"));
		Run("wait 0.2");
		Assert.True(Active("ContinueButton"));
	}

	[Fact]
	public void TheSoundChoiceTogglesBothWaysAndIsReadBackAtTheNextStart()
	{
		Run("click SoundManager", "click SoundManager");
		Assert.True(Get<AudioSource>("SoundManager").isPlaying);
		Assert.Equal("SoundOn", Sprite("SoundManager"));
		Run("click SoundManager");
		// Rebuilding after the third tap reads back the saved off choice, so after five seconds
		// the music stays silent.
		Scene.Build();
		Run("wait 5");
		Assert.False(Get<AudioSource>("SoundManager").isPlaying);
		Assert.Equal("SoundOff", Sprite("SoundManager"));
	}

	[Fact]
	public void AFootwearNameThatIsNotANumberIsAnErrorAndChangesNothing()
	{
		Run("send GameManager FootWear abc");
		// The bad number is printed as a FormatException and the footwear sprite stays as built.
		Assert.Contains("FormatException", Printed);
		Assert.Equal("FootWearUpper", Sprite("FootWearUpper"));
	}

	[Fact]
	public void PolishAndPatternShutEachOtherOutOnALowNailInTheFirstPreview()
	{
		// On nail 1 the preview uses index 0, and the later polish hides the earlier pattern.
		Run("click 1", "send NailPolish NailPattern 0", "send NailPolish NailPolish 2");
		Assert.True(Active("MainNail1"));
		Assert.False(Active("MainPattern1"));
		Assert.Equal("Polish2", Sprite("SmallNail0"));
		Assert.False(Active("SmallPattern0"));
	}
}

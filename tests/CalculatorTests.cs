/*
 * Drives the scene with typed lines, as Program.cs does, and checks what the calculator, the
 * speaker stub and the ad stub print. Each test gets a freshly loaded scene, with the scripts'
 * statics reset, from the field initializer. Run captures everything one line prints, and the
 * asserts match the display and lit parts of the last line Scene.Line writes, or count matches
 * with Count.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

// The tests share the scripts' static state, so they stay in this one class and run one at a time.
public class CalculatorTests {
	/// <summary>
	/// xUnit builds a new instance for each test, so Load runs before every test.
	/// </summary>
	Scene scene = Load ();

	/// <summary>Loads the scene again, with the statics a new start of the app would have, and lets
	/// one second pass so the kept SoundManager's sources take the new settings.</summary>
	static Scene Load (int width = 1080, int height = 1920) {
		Scene s = Scene.Load (width, height);
		PuchController.beforeData = string.Empty;
		PuchController.stateSt = PuchController.nowSt = PuchController.state.number;
		SoundManager.Instance.volume.Init ();
		Out (() => s.Line (""));
		return s;
	}

	/// <summary>What the action prints, standard output and error together.</summary>
	static string Out (Action action) {
		StringWriter w = new StringWriter ();
		// Output stays redirected after the action, and each call swaps in a fresh writer, so
		// nothing printed earlier shows up in the result.
		Console.SetOut (w);
		Console.SetError (w);
		action ();
		return w.ToString ();
	}

	string Run (string line) {
		return Out (() => scene.Line (line));
	}

	static int Count (string text, string part) {
		// For example, "a x b x" split on "x" gives three parts, so two matches.
		return text.Split (part).Length - 1;
	}

	[Fact]
	public void NumbersAreGroupedByThousands () {
		Assert.EndsWith ("display: 1,234 | lit: soundOn effect\n", Run ("1 2 3 4"));
		Run ("C");
		Assert.Contains ("display: 7 |", Run ("0 0 7"));
	}

	[Fact]
	public void DotIsAddedOnceAndTrailingZerosStay () {
		Assert.Contains ("display: 1.50 |", Run ("1 . . 5 0"));
	}

	[Fact]
	public void OperatorsEvaluateLeftToRight () {
		Assert.Contains ("display: 5 |", Run ("2 + 3 +"));
		Assert.Contains ("display: 9 |", Run ("4 ="));
		Assert.Contains ("display: 20 |", Run ("C 2 + 3 * 4 ="));
	}

	[Fact]
	public void EqualsComputesOnceAndZeroDivisorLocksTheDisplay () {
		// After = shows 5, the digit 4 is appended to it, and the second = leaves 54 as it is.
		Assert.Contains ("display: 54 |", Run ("2 + 3 = 4 ="));
		string divided = Run ("C 1 / 0 =") + Run ("5 =") + Run ("C 1 / 0 + 2 =");
		Assert.DoesNotContain ("error:", divided);
		// Each of the three lines ends on 0: the division by zero, the 5 = typed after it, and the
		// chain through + 2. C then frees the display again.
		Assert.Equal (3, Count (divided, "display: 0 |"));
		Assert.Contains ("display: 8 |", Run ("C 8"));
	}

	[Fact]
	public void ClearResetsDisplayStateAndLight () {
		Assert.EndsWith ("display: 0 | lit: soundOn effect\n", Run ("2 + 3 C"));
		Assert.Contains ("display: 4 |", Run ("4 ="));
	}

	[Fact]
	public void InputIsLockedPastThirtyCharactersUntilClear () {
		string full = "display: 111,111,111,111,111,111,111,111 |";
		// Twenty-four ones give 24 digits and 7 commas, which is 31 characters, and the next digit
		// is then ignored.
		Assert.Contains (full, Run (string.Join (" ", Enumerable.Repeat ("1", 24))));
		Assert.Contains (full, Run ("5"));
		Assert.Contains ("display: 7 |", Run ("C 7"));
	}

	[Fact]
	public void LastOperatorIsLitUntilEqualsOrClear () {
		Assert.EndsWith ("lit: soundOn effect plus\n", Run ("2 +"));
		Assert.EndsWith ("lit: soundOn effect multi\n", Run ("3 *"));
		Assert.EndsWith ("lit: soundOn effect\n", Run ("4 ="));
		Assert.EndsWith ("lit: soundOn effect minus\n", Run ("-"));
		Assert.EndsWith ("lit: soundOn effect\n", Run ("C"));
		Assert.EndsWith ("lit: soundOn effect\n", Run ("+"));
		Assert.EndsWith ("lit: soundOn effect multi\n", Run ("C 2 + 0 *"));
	}

	[Fact]
	public void SliderSnapsToAStopAndClicksWhenTheKindChanges () {
		Assert.Equal ("sound: click volume 1\ndisplay: 0 | lit: soundOn fight\n", Run ("slider 0.5"));
		Assert.EndsWith ("lit: soundOn animal\n", Run ("slider 1"));
		Assert.Equal ("sound: click volume 1\ndisplay: 0 | lit: soundOn fight\n", Run ("slider 0.7"));
		Assert.Equal ("display: 0 | lit: soundOn fight\n", Run ("slider 0.4"));
		Assert.EndsWith ("lit: soundOn effect\n", Run ("slider 0"));
		Run ("slider 0.5");
		// A plain Scene.Load, without this class's reset, still starts with effect lit, so the
		// slider's stop is not carried into the new scene.
		scene = Scene.Load ();
		Assert.Equal ("display: 0 | lit: soundOn effect\n", Run (""));
	}

	[Fact]
	public void ButtonsSpeakWithTheVoiceOfTheKind () {
		Assert.StartsWith ("sound: click volume 1\n", Run ("7"));
		Run ("slider 0.5");
		Assert.StartsWith ("sound: fight7 volume 1\n", Run ("7"));
		Run ("slider 1");
		Assert.StartsWith ("sound: animal16 volume 1\n", Run ("="));
	}

	[Fact]
	public void PoolsPlaySixteenAtOnceAndTakeSettingsOnTheNextFrame () {
		// Twenty digit clicks print only sixteen sounds.
		Assert.Equal (16, Count (Run (string.Join (" ", Enumerable.Repeat ("1", 20))), "sound:"));
		SoundManager sound = SoundManager.Instance;
		sound.volume.SE = 0.5f;
		// The C click still plays at volume 1. The 0.5 applies from the frame after it, so only
		// the 2 uses it.
		Assert.StartsWith ("sound: click volume 1\nsound: click volume 0.5\n", Run ("C 2"));
		sound.volume.Mute = true;
		// In the same way, the mute silences only the 2, and C's click is still printed.
		Assert.Equal (1, Count (Run ("C 2"), "sound:"));
	}

	[Fact]
	public void BgmRestartsOnlyAfterStop () {
		SoundManager sound = SoundManager.Instance;
		Assert.Equal ("sound: bgm0 volume 1\n", Out (() => sound.PlayBGM (0)));
		Assert.Equal ("", Out (() => sound.PlayBGM (0)));
		sound.StopBGM ();
		Assert.Equal ("sound: bgm0 volume 1\n", Out (() => sound.PlayBGM (0)));
		sound.StopBGM ();
	}

	[Fact]
	public void StopSeAndStopVoiceFreeTheirPools () {
		SoundManager sound = SoundManager.Instance;
		// Seventeen rounds of three calls make 51 plays, of which 48 print, 16 per pool.
		Assert.Equal (48, Count (Out (() => {
			for (int i = 0; i < 17; i++) {
				sound.PlaySE (0);
				sound.PlayFight (1);
				sound.PlayAnimal (2);
			}
		}), "sound:"));
		sound.StopSE ();
		sound.StopVoice ();
		Assert.Equal ("sound: click volume 1\nsound: fight1 volume 1\nsound: animal2 volume 1\n", Out (() => {
			sound.PlaySE (0);
			sound.PlayFight (1);
			sound.PlayAnimal (2);
		}));
	}

	[Fact]
	public void MuteTogglesAllSoundAndItsIcon () {
		// While muted, the icon turns to soundOff and the digit prints no sound.
		Assert.Equal ("display: 0 | lit: soundOff effect\ndisplay: 1 | lit: soundOff effect\n", Run ("mute") + Run ("1"));
		Assert.StartsWith ("sound: click", Run ("mute 2"));
		Assert.EndsWith ("display: 123 | lit: soundOn effect\n", Run ("3"));
	}

	[Fact]
	public void CellWidthFollowsTheAspectRatio () {
		// At 1080 wide the cell is 202.8. At 1440 wide it is 202.8 × 1440 / 1080 = 270.4, in step
		// with the width.
		Assert.Equal ("202.8", scene.grid.cellSize.x.ToString ("0.#"));
		Assert.Equal ("270.4", Load (1440, 1920).grid.cellSize.x.ToString ("0.#"));
	}

	[Fact]
	public void AdShowsEachSixtySecondsAndOnShowAd () {
		// Load's line ran 60 frames. This line runs 57 × 60 = 3420 frames for the wait, one after
		// the token and 60 more, about 59 seconds since loading. The next line's 121 frames pass
		// the sixtieth second.
		Assert.DoesNotContain ("ad shown", Run ("wait 57"));
		Assert.Equal (1, Count (Run ("wait 1"), "ad shown"));
		Assert.Equal ("ad shown\n", Out (scene.game.ShowAd));
	}
}

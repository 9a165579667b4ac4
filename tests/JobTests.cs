using System;
using System.IO;
using System.Linq;
using Xunit;

// The tests share the scripts' static state, so they stay in this one class and run one at a time.
public class JobTests {
	Scene scene = Load ();

	/// <summary>Loads the scene again, with the statics a new start of the app would have.</summary>
	static Scene Load (int width = 1080, int height = 1920) {
		Scene s = Scene.Load (width, height);
		PuchController.beforeData = string.Empty;
		PuchController.stateSt = PuchController.nowSt = PuchController.state.number;
		SoundManager.Instance.volume.Init ();
		return s;
	}

	/// <summary>What the action prints, standard output and error together.</summary>
	static string Out (Action action) {
		StringWriter w = new StringWriter ();
		Console.SetOut (w);
		Console.SetError (w);
		action ();
		return w.ToString ();
	}

	string Run (string line) {
		return Out (() => scene.Line (line));
	}

	static int Count (string text, string part) {
		return text.Split (part).Length - 1;
	}

	[Fact]
	public void NumbersAreGroupedByThousands () {
		Assert.EndsWith ("display: 1,234 | lit: soundOn effect\n", Run ("1 2 3 4"));
		Run ("C");
		Assert.Contains ("display: 7 |", Run ("0 0 7"));
	}
}

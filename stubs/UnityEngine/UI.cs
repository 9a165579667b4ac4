// Stand-in for the engine's UI components, its scene manager and its ad service (Show prints
// "ad shown"); not the engine's code.
using System;

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}
	public class Image : Component {
		public Color color = new Color { r = 1, g = 1, b = 1, a = 1 };
	}
	public class Toggle : Component {
		public bool isOn;
	}
	public class Slider : Component {
		public float value;
	}
	public class GridLayoutGroup : Component {
		public Vector2 cellSize;
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager { }
}

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static bool IsReady () {
			return true;
		}
		public static void Show () {
			Console.WriteLine ("ad shown");
		}
	}
}

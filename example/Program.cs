// Starts the calculator: loads the scene at the screen size given (WIDTH HEIGHT, default 1080 1920),
// then runs each line typed on standard input.
using System;

Scene scene = args.Length >= 2 ? Scene.Load (int.Parse (args [0]), int.Parse (args [1])) : Scene.Load ();
Console.WriteLine ("number buttons: " + scene.grid.cellSize.x.ToString ("0.#") + " x " + scene.grid.cellSize.y.ToString ("0.#"));
string line;
while ((line = Console.ReadLine ()) != null) {
	scene.Line (line);
}

using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test launches the menu through the start, with its own PlayerPrefs file, and drives it as the start does.
public abstract class MenuTest : IDisposable {
	readonly StringWriter console = new StringWriter ();
	readonly string prefs = Path.GetTempFileName ();

	protected MenuTest () {
		Console.SetOut (console);
	}
	public void Dispose () => File.Delete (prefs);

	protected void Launch (params string[] options) => Menu.Launch (Menu.Options (options.Concat (new[] { "--prefs", prefs }).ToArray ()));
	protected static void Run (params string[] commands) => Array.ForEach (commands, Menu.Command);
	protected static T Live<T> () where T : Object => Object.FindObjectOfType<T> ();

	protected string Output => console.ToString ();
	// What the console got while the commands ran.
	protected string After (params string[] commands) {
		var start = Output.Length;
		Run (commands);
		return Output.Substring (start);
	}
	// The ads shown while the commands ran, by network and kind.
	protected string[] Shown (params string[] commands) =>
		After (commands).Split ('\n').Where (l => l.Contains (" shown: ")).Select (l => l.Substring (0, l.IndexOf (" shown: "))).ToArray ();
	protected static bool[] Active (params GameObject[] objects) => objects.Select (o => o.activeSelf).ToArray ();
	protected static Color Colour (GameObject button) => button.GetComponent<UnityEngine.UI.Image> ().color;
}

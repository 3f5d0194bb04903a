// The host program: creates the first scene's Control, runs the player loop at about 30 frames a second
// and carries out commands read from standard input, one a line.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;

static class Program
{
	const double FrameSeconds = 1.0 / 30;
	const int FramesBetweenCommands = 3;
	static readonly Stopwatch clock = Stopwatch.StartNew();
	static double nextFrame;

	static int Main()
	{
		new GameObject("Control").AddComponent<Control>();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0) continue;
			Frames(FramesBetweenCommands);
			string error = Run(line);
			if (error != null)
			{
				Console.Error.WriteLine(error);
				return 1;
			}
		}
		Frames(FramesBetweenCommands);
		Application.Quit();
		return 0;
	}

	// Carries out one command; gives an error message when it fails.
	static string Run(string line)
	{
		int space = line.IndexOf(' ');
		string cmd = space < 0 ? line : line.Substring(0, space);
		string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
		string[] words = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (cmd)
		{
			case "screen":
				foreach (DrawnControl c in GUIHost.LastRepaint)
					Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}\t{1:0},{2:0},{3:0},{4:0}\t{5}",
						c.Kind, c.Rect.x, c.Rect.y, c.Rect.width, c.Rect.height, (c.Text ?? "").Replace("\n", "\\n")));
				return null;
			case "click":
				if (words.Length == 2 && Number(words[0], out float x) && Number(words[1], out float y))
				{
					EngineHost.Click(x, y);
					return null;
				}
				DrawnControl target = GUIHost.LastRepaint.LastOrDefault(c => c.Text != null && c.Text.Contains(arg));
				// A blinking text is waited for through one blink (half a second).
				for (int i = 0; target == null && i < 15; i++)
				{
					Frames(1);
					target = GUIHost.LastRepaint.LastOrDefault(c => c.Text != null && c.Text.Contains(arg));
				}
				if (target == null) return "click: nothing drawn with text \"" + arg + "\"";
				EngineHost.Click(target.Rect.center.x, target.Rect.center.y);
				return null;
			case "hold":
				if (words.Length != 3 || !Number(words[0], out float hx) || !Number(words[1], out float hy)
					|| !Number(words[2], out float held))
					return "hold: X Y SECONDS";
				// The button stays down where it was pressed for that long, then is let go there.
				EngineHost.Press(hx, hy);
				FramesFor(held);
				EngineHost.Release();
				return null;
			case "touch":
				float touched = 0;
				if (words.Length < 2 || words.Length > 3 || !Number(words[0], out float tx)
					|| !Number(words[1], out float ty)
					|| words.Length == 3 && !Number(words[2], out touched))
					return "touch: X Y [SECONDS]";
				// A finger on the screen, as on a phone: down at X Y, held there that long, lifted.
				EngineHost.TouchDown(tx, ty);
				FramesFor(touched);
				EngineHost.TouchUp();
				return null;
			case "type":
				EngineHost.TypeText(arg);
				return null;
			case "key":
				if (words.Length == 0 || !Enum.TryParse(words[0], true, out KeyCode key)) return "key: no KeyCode named \"" + arg + "\"";
				if (words.Length == 1)
				{
					EngineHost.Key(key);
					return null;
				}
				// key NAME SECONDS: the key stays down that long, as a key held to walk.
				if (!Number(words[1], out float keyHeld)) return "key: NAME [SECONDS]";
				EngineHost.KeyDown(key);
				FramesFor(keyHeld);
				EngineHost.KeyUp(key);
				return null;
			case "wait":
				float seconds = 10;
				string text = arg;
				if (words.Length > 1 && Number(words[words.Length - 1], out float s))
				{
					seconds = s;
					text = arg.Substring(0, arg.LastIndexOf(' ')).Trim();
				}
				double until = clock.Elapsed.TotalSeconds + seconds;
				while (!GUIHost.LastRepaint.Any(c => c.Text != null && c.Text.Contains(text)))
				{
					if (clock.Elapsed.TotalSeconds > until) return "wait: \"" + text + "\" not drawn within " + seconds + " s";
					Frames(1);
				}
				return null;
			case "frames":
				if (!int.TryParse(arg, out int n)) return "frames: not a number: " + arg;
				Frames(n);
				return null;
			case "quit":
				Application.Quit();
				return null;
			default:
				return "unknown command: " + line;
		}
	}

	static bool Number(string word, out float value) => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

	// Runs the frames that fill that many seconds (a press, touch or key held that long).
	static void FramesFor(float seconds) => Frames((int)Math.Ceiling(seconds / FrameSeconds));

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			double wait = nextFrame - clock.Elapsed.TotalSeconds;
			if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
			nextFrame = Math.Max(nextFrame, clock.Elapsed.TotalSeconds) + FrameSeconds;
			EngineHost.Frame();
		}
	}
}

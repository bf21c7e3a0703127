/*
 * The host: loads the scene as Unity's player would, then runs the commands read from standard
 * input, one a line: the player's taps, the engine's animation events and contacts, and the loop.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Two arguments give the screen width and height, set before the scene is built.
if (args.Length == 2) Screen.SetResolution(int.Parse(args[0]), int.Parse(args[1]), false);
Scene.Load();

while (true) {
	if (!Console.IsInputRedirected) Console.Write("> ");
	string line = Console.ReadLine();
	if (line == null) break;
	line = line.Trim();
	// Blank lines and lines starting with # are skipped without an echo.
	if (line.Length == 0 || line.StartsWith("#")) continue;
	// Input from a file or pipe is echoed after a prompt, so the output reads as a transcript.
	if (Console.IsInputRedirected) Console.WriteLine("> " + line);
	// The fourth word keeps the rest of the line, spaces included, as the argument of send.
	string[] w = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
	try {
		// For every command but wait, the second word names an active object by name or path; if
		// none matches, the command stops with an error.
		GameObject target = w.Length > 1 && w[0] != "wait" ? GameObject.Find(w[1]) ?? throw new Exception(w[1] + " is not there") : null;
		switch (w[0]) {
		case "wait":
			// Runs round(seconds × 60) frames, e.g. wait 0.5 runs 30.
			Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
			break;
		case "send" when w.Length > 2:
			target.SendMessage(w[2], w.Length > 3 ? w[3] : null);
			break;
		case "hit" when w.Length == 2:
			GameObject chara = GameObject.Find("TitleCanvas/Stage/Chara");
			// With no stage open, Chara is missing and the command fails here.
			if (target.GetComponent<Collider2D>()?.isTrigger == true) target.SendMessage("OnTriggerEnter2D", chara.GetComponent<Collider2D>());
			else target.SendMessage("OnCollisionEnter2D", new Collision2D(chara));
			break;
		case "tree" when w.Length == 1:
			foreach (GameObject root in Engine.Roots) Tree(root, "");
			break;
		default:
			throw new Exception("unknown command: " + line);
		}
	} catch (Exception e) {
		// Exceptions thrown by scripts land here too, and the loop goes on with the next line.
		Console.WriteLine("error: " + e.Message);
	}
}

static void Tree(GameObject g, string indent)
{
	string at = g.transform.localPosition.Equals(Vector3.zero) ? "" : " at " + g.transform.localPosition;
	Console.WriteLine(indent + g.name + (g.activeSelf ? "" : " (inactive)") + at
		+ string.Concat(g.GetComponents<Component>().Where(c => !(c is Transform)).Select(c => " [" + c + "]")));
	foreach (Transform child in g.transform) Tree(child.gameObject, indent + "  ");
}

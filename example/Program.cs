using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Plays the engine's part: adds the adjuster to a GameObject with a palette-mapped mesh, fills a
/// profile from the command line and sends the messages the engine sends.
/// </summary>
public class Program {
	static void Main (string[] args) {
		if (args.Length < 3){
			Console.WriteLine ("usage: dotnet run --project example -- HUE VALUE HUE1");
			return;
		}
		// An ordinary cell, a fixed column (X >= 1019 px), the top row, and a cell in colour group 1.
		Vector2[] uvs = { Uv (52.5f, 31.5f), Uv (1020.5f, 31.5f), Uv (52.5f, 1000f), Uv (304.5f, 94.5f) };
		Mesh mesh = new Mesh ();
		mesh.uv = uvs;
		GameObject gameObject = new GameObject ();
		gameObject.AddComponent<MeshFilter> ().sharedMesh = mesh;
		UV_Adjuster_Ultra adjuster = gameObject.AddComponent<UV_Adjuster_Ultra> ();
		gameObject.SendMessage ("OnEnable");

		UV_Adjuster_Ultra_Object profile = ScriptableObject.CreateInstance<UV_Adjuster_Ultra_Object> ();
		profile.hue = float.Parse (args[0], CultureInfo.InvariantCulture);
		profile.value = float.Parse (args[1], CultureInfo.InvariantCulture);
		profile.hue1 = float.Parse (args[2], CultureInfo.InvariantCulture);
		profile.selectiveHue = true;
		profile.colors1 = new List<Vector2> { uvs[3] };
		profile.colors2 = new List<Vector2> ();
		profile.colors3 = new List<Vector2> ();
		profile.colors4 = new List<Vector2> ();
		adjuster.profile = profile;
		gameObject.SendMessage ("OnValidate");
		gameObject.SendMessage ("Update");

		Vector2[] adjusted = mesh.uv;
		for (int i = 0; i < uvs.Length; i++)
			Console.WriteLine ("{0} -> {1}", Pixels (uvs[i]), Pixels (adjusted[i]));
		gameObject.SendMessage ("OnDisable");
		Console.WriteLine ("after OnDisable:");
		foreach (Vector2 uv in mesh.uv)
			Console.WriteLine (Pixels (uv));
	}
	static Vector2 Uv (float x, float y) {
		return new Vector2 (x / 1024f, y / 1024f);
	}
	static string Pixels (Vector2 uv) {
		return string.Format (CultureInfo.InvariantCulture, "({0}, {1})", uv.x * 1024f, uv.y * 1024f);
	}
}

/*
 * Drives the adjuster through the messages the engine sends, on a mesh whose UVs are given in
 * pixels of a 1024-pixel texture. Each test calls Host, then sends OnEnable so the adjuster
 * records the original UVs, then changes fields and sends OnValidate or Update and reads the mesh
 * back in pixels. By the expected numbers, each unit of hue or value moves a UV by 5.25 px, so 20
 * moves x by 105 px and 10 moves y by 105 px.
 */
using UnityEngine;
using System.Collections.Generic;
using Xunit;

// One class, so that the tests that set Application.isPlaying do not run beside the others.
public class UV_Adjuster_UltraTests {
	/// <summary>
	/// xUnit builds a new instance for each test, so no GameObject or mesh is shared between tests.
	/// </summary>
	GameObject go = new GameObject ();
	Mesh mesh = new Mesh ();
	UV_Adjuster_Ultra adjuster;

	/// <summary>
	/// The engine's part: a palette-mapped mesh and the adjuster added with empty colour lists,
	/// as the serializer leaves them. UVs are given in pixels.
	/// </summary>
	void Host (params float[] pixels) {
		// Pixels come in x, y pairs. Host () with no pixels gives an empty UV array.
		Vector2[] uvs = new Vector2[pixels.Length / 2];
		for (int i = 0; i < uvs.Length; i++)
			uvs[i] = new Vector2 (pixels[2 * i] / 1024f, pixels[2 * i + 1] / 1024f);
		mesh.uv = uvs;
		go.AddComponent<MeshFilter> ().sharedMesh = mesh;
		adjuster = go.AddComponent<UV_Adjuster_Ultra> ();
		adjuster.colors1 = new List<Vector2> ();
		adjuster.colors2 = new List<Vector2> ();
		adjuster.colors3 = new List<Vector2> ();
		adjuster.colors4 = new List<Vector2> ();
	}
	void AssertPixels (int i, float x, float y) {
		// The tolerance is three decimal places. Each mesh.uv read is a fresh copy, so the values
		// are read after the latest write.
		Assert.Equal (x, mesh.uv[i].x * 1024f, 3);
		Assert.Equal (y, mesh.uv[i].y * 1024f, 3);
	}

	[Fact]
	public void EnableTakesOriginalsAndAppliesHueOnce () {
		Host (52.5f, 31.5f);
		adjuster.hue = 20f;
		go.SendMessage ("OnEnable");
		AssertPixels (0, 157.5f, 31.5f);
		// A second OnEnable must not take the shifted UVs as originals, so mainUVs stays at 52.5
		// and the shift is not applied twice.
		go.SendMessage ("OnEnable");
		Assert.Equal (52.5f, adjuster.mainUVs[0].x * 1024f, 3);
		AssertPixels (0, 157.5f, 31.5f);
	}

	[Fact]
	public void HueMovesXByCellsButNotTheFixedColumns () {
		Host (52.5f, 31.5f, 1019f, 31.5f);
		go.SendMessage ("OnEnable");
		adjuster.hue = 20f;
		go.SendMessage ("OnValidate");
		AssertPixels (0, 157.5f, 31.5f);
		AssertPixels (1, 1019f, 31.5f);
	}

	[Fact]
	public void ValueMovesYByRowsAndClampsAtBothEdges () {
		Host (52.5f, 31.5f, 52.5f, 1000f);
		go.SendMessage ("OnEnable");
		adjuster.value = 10f;
		go.SendMessage ("OnValidate");
		AssertPixels (0, 52.5f, 136.5f);
		// 1000 + 105 would pass the top edge and is held at 1016; at value -10, 31.5 - 105 is held
		// at 19.
		AssertPixels (1, 52.5f, 1016f);
		adjuster.value = -10f;
		go.SendMessage ("OnValidate");
		AssertPixels (0, 52.5f, 19f);
	}

	[Fact]
	public void SelectiveHueShiftsGroupsFromTheirOriginalX () {
		Host (500.5f, 10.5f, 300.5f, 10.5f, 52.5f, 10.5f);
		go.SendMessage ("OnEnable");
		adjuster.colors1.Add (adjuster.mainUVs[0]);
		adjuster.colors2.Add (adjuster.mainUVs[0]);
		adjuster.colors2.Add (adjuster.mainUVs[1]);
		adjuster.selectiveHue = true;
		adjuster.hue = 20f;
		adjuster.hue1 = -40f;
		adjuster.hue2 = 40f;
		adjuster.value = 10f;
		go.SendMessage ("OnValidate");
		// Vertex 0 is in both groups 1 and 2, and the expected x shows that hue1 wins: 500.5 - 210
		// = 290.5. Vertex 1 takes hue2, and vertex 2 takes the plain hue.
		AssertPixels (0, 290.5f, 115.5f);
		AssertPixels (1, 510.5f, 115.5f);
		AssertPixels (2, 157.5f, 115.5f);
	}

	[Fact]
	public void ValidateCopiesTheProfile () {
		Host (52.5f, 31.5f);
		go.SendMessage ("OnEnable");
		UV_Adjuster_Ultra_Object profile = ScriptableObject.CreateInstance<UV_Adjuster_Ultra_Object> ();
		profile.hue = 20f;
		profile.value = 10f;
		// The profile is not on a GameObject, so its OnValidate has to be called directly.
		profile.OnValidate ();
		adjuster.profile = profile;
		go.SendMessage ("OnValidate");
		Assert.Equal (20f, adjuster.hue);
		Assert.False (profile.update);
		AssertPixels (0, 157.5f, 136.5f);
	}

	[Fact]
	public void AProfileEditReachesTheAdjuster () {
		Host (52.5f, 31.5f);
		go.SendMessage ("OnEnable");
		UV_Adjuster_Ultra_Object profile = ScriptableObject.CreateInstance<UV_Adjuster_Ultra_Object> ();
		adjuster.profile = profile;
		go.SendMessage ("OnValidate");
		profile.hue = 20f;
		profile.OnValidate ();
		go.SendMessage ("Update");
		Assert.Equal (20f, adjuster.hue);
		Assert.False (profile.update);
		AssertPixels (0, 157.5f, 31.5f);
		profile.value = 10f;
		// value was set without the profile's OnValidate, so LoadProfile is called directly to
		// copy it.
		adjuster.LoadProfile ();
		AssertPixels (0, 157.5f, 136.5f);
	}

	[Fact]
	public void PlayModeKeepsShiftedUVsAndEditModeRestores () {
		Host (52.5f, 31.5f);
		adjuster.hue = 20f;
		go.SendMessage ("OnEnable");
		try {
			Application.isPlaying = true;
			go.SendMessage ("OnDisable");
			AssertPixels (0, 157.5f, 31.5f);
			mesh.uv = adjuster.mainUVs;
			// With isPlaying true, neither OnDisable nor Update changes the mesh UVs.
			go.SendMessage ("Update");
			AssertPixels (0, 52.5f, 31.5f);
		}
		finally {
			Application.isPlaying = false;
		}
		go.SendMessage ("Update");
		AssertPixels (0, 157.5f, 31.5f);
		go.SendMessage ("OnDisable");
		AssertPixels (0, 52.5f, 31.5f);
	}

	[Fact]
	public void ResetPutsTheOriginalsBack () {
		Host (52.5f, 31.5f);
		adjuster.hue = 20f;
		go.SendMessage ("OnEnable");
		adjuster.ResetUVs ();
		AssertPixels (0, 52.5f, 31.5f);
		go.SendMessage ("OnValidate");
		adjuster.reset = true;
		go.SendMessage ("Update");
		Assert.False (adjuster.reset);
		AssertPixels (0, 52.5f, 31.5f);
	}

	[Fact]
	public void MinAndMaxY () {
		Host ();
		Vector2[] uvs = { new Vector2 (0f, 0.5f), new Vector2 (0f, 0.25f), new Vector2 (0f, 0.75f) };
		Assert.Equal (0.25f, adjuster.MinYValue (uvs));
		Assert.Equal (0.75f, adjuster.MaxYValue (uvs));
	}
}

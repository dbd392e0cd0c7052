/*
 * Recolors a mesh in the editor by moving its UVs across the texture in steps of 21/1024: hue
 * shifts x, value shifts y, and optional per-group hues shift only UVs listed in four color sets.
 * The original UVs stay in mainUVs, and each recompute starts from them, so offsets never pile up.
 * A linked profile asset can supply the settings.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[ExecuteInEditMode]
public class UV_Adjuster_Ultra : MonoBehaviour {
	public UV_Adjuster_Ultra_Object profile;
	[HideInInspector]
	public float hue;
	[HideInInspector]
	public bool selectiveHue;
	[HideInInspector]
	public List<Vector2> colors1;
	[HideInInspector]
	public List<Vector2> colors2;
	[HideInInspector]
	public List<Vector2> colors3;
	[HideInInspector]
	public List<Vector2> colors4;
	[HideInInspector]
	public int pickColorMode;
	[HideInInspector]
	public float hue1;
	[HideInInspector]
	public float hue2;
	[HideInInspector]
	public float hue3;
	[HideInInspector]
	public float hue4;
	[HideInInspector]
	public float saturation;
	[HideInInspector]
	public float value;
	[HideInInspector]
	public bool useContrast;
	[HideInInspector]
	public float contrast;
	[HideInInspector]
	public float midValue = 0.5f;
	[HideInInspector]
	public Vector2[] mainUVs;
	[HideInInspector]
	public Vector2[] changedUVs;
	[HideInInspector]
	public Mesh mesh;
	[HideInInspector]
	public bool reset;
	[HideInInspector]
	RaycastHit hit;
	[HideInInspector]
	Event e;
	[HideInInspector]
	MeshCollider tempCollider;
	/// <summary>
	/// Writes the stored originals back first so that GetUVs re-reads them, not UVs adjusted in an
	/// earlier session.
	/// </summary>
	void OnEnable () {
		if (mesh != null)
			mesh.uv = mainUVs;
		GetUVs ();
		UpdateUVs ();
	}
	void OnDisable () {
		if (tempCollider) {
			DestroyImmediate (tempCollider);
		}
		if (!Application.isPlaying)
			mesh.uv = mainUVs;
	}
	/// <summary>
	/// The mesh.uv getter returns a new array on each call, so mainUVs and changedUVs are two
	/// separate copies.
	/// </summary>
	public void GetUVs () {
		mesh = GetComponent<MeshFilter> ().sharedMesh;
		this.mainUVs = mesh.uv;
		this.changedUVs = mesh.uv;
	}
	void Update (){
		UpdateFunction ();
	}
	public void UpdateFunction (){
		if (Application.isPlaying)
			return;
		
		if (reset){
			reset = false;
			ResetUVs ();
		}
		// The profile's OnValidate sets update, and loading its values clears it, so each asset
		// edit is applied here once.
		if (profile != null && profile.update)
			LoadProfile ();
		
		// The mesh.uv getter returns a new array each time, so the contents are compared: the shifts
		// are reapplied only when the mesh no longer holds the adjusted UVs.
		if (!System.Linq.Enumerable.SequenceEqual (mesh.uv, changedUVs)){
			UpdateUVs ();
			if (selectiveHue){
				UpdateSelectedHueUVs ();
			}
		}
	}
	void OnValidate () {
		OnValidateFunction ();
	}
	public void OnValidateFunction () {
		if (profile != null){
			LoadValuesFromProfile ();
		}
		UpdateUVs ();
		if (selectiveHue){
			UpdateSelectedHueUVs ();
		}
	}
	/// <summary>
	/// Copies the list references, so this component and the profile share the same color sets.
	/// </summary>
	public void LoadValuesFromProfile () {
		profile.update = false;
		colors1 = profile.colors1;
		colors2 = profile.colors2;
		colors3 = profile.colors3;
		colors4 = profile.colors4;
		selectiveHue = profile.selectiveHue;
		hue = profile.hue;
		hue1 = profile.hue1;
		hue2 = profile.hue2;
		hue3 = profile.hue3;
		hue4 = profile.hue4;
		value = profile.value;
	}
	public void LoadProfile () {
		OnValidateFunction ();
	}
	public void ResetUVs () {
		mesh.uv = mainUVs;
		changedUVs = mesh.uv;
	}
	public void UpdateSelectedHueUVs () {
		// Runs after UpdateUVs and keeps its y, replacing x for UVs found in a color set; sets are
		// checked in order, so a UV in several sets takes the first one's hue.
		for (int i = 0; i < changedUVs.Length; i++) {
			if (mainUVs[i].x * 1024f < 1019f){
				if (colors1.Contains (mainUVs[i])){
					changedUVs[i] = new Vector2 (mainUVs[i].x + (21f/1024f)*Map (hue1, -100f, 100f, -25f, 25f), changedUVs[i].y);
				}
				else if (colors2.Contains (mainUVs[i])){
					changedUVs[i] = new Vector2 (mainUVs[i].x + (21f/1024f)*Map (hue2, -100f, 100f, -25f, 25f), changedUVs[i].y);
				}
				else if (colors3.Contains (mainUVs[i])){
					changedUVs[i] = new Vector2 (mainUVs[i].x + (21f/1024f)*Map (hue3, -100f, 100f, -25f, 25f), changedUVs[i].y);
				}
				else if (colors4.Contains (mainUVs[i])){
					changedUVs[i] = new Vector2 (mainUVs[i].x + (21f/1024f)*Map (hue4, -100f, 100f, -25f, 25f), changedUVs[i].y);
				}
			}
		}
		mesh.uv = changedUVs;
	}
	public void UpdateUVs () {
		for (int i = 0; i < mainUVs.Length; i++) {
			// Only UVs with x below 1019/1024 get a hue shift; for example, hue 40 maps to 10,
			// moving x by 210/1024.
			if (mainUVs[i].x * 1024f < 1019f){
				changedUVs[i] = new Vector2 (mainUVs[i].x + (21f/1024f)*Map (hue, -100f, 100f, -25f, 25f), mainUVs[i].y);
			}
			// Value becomes a whole number of steps, for example 100 gives 49; above 1, y=0.5
			// gives 512 mod 21 = 8, so y becomes 1 - 13/1024; below 0, y is set to 19/1024.
			if (mainUVs[i].y + (21f/1024f) * Mathf.RoundToInt (Map (value, -100f, 100f, -49f, 49f)) > 1f){
				changedUVs[i] = new Vector2 (changedUVs[i].x, 1f - ((21f - mainUVs[i].y * 1024f % 21f)/1024f));
			}
			else if (mainUVs[i].y + (21f/1024f) * Mathf.RoundToInt (Map (value, -100f, 100f, -49f, 49f)) < 0f){
				changedUVs[i] = new Vector2 (changedUVs[i].x, 19f/1024f);
			}
			else {
				changedUVs[i] = new Vector2 (changedUVs[i].x, mainUVs[i].y + (21f/1024f) * Mathf.RoundToInt (Map (value, -100f, 100f, -49f, 49f)));
			}
		}
		mesh.uv = changedUVs;
	}
	/// <summary>
	/// Linear rescale without clamping, for example Map(50, -100, 100, -25, 25) = 12.5.
	/// </summary>
	public float Map (float x, float in_min, float in_max, float out_min, float out_max) {
		return ((x - in_min) * (out_max - out_min) / (in_max - in_min) + out_min);
	}
	/// <summary>
	/// Reads element 0 before looping, so an empty array throws IndexOutOfRangeException; MinYValue
	/// does the same.
	/// </summary>
	public float MaxYValue (Vector2[] inputArray) {
		float max = inputArray[0].y;
		for (int i = 1 ; i < inputArray.Length ; i++){
			if (inputArray[i].y > max)
				max = inputArray[i].y;
		}
		return max;
	}
	public float MinYValue (Vector2[] inputArray) {
		float min = inputArray[0].y;
		for (int i = 1 ; i < inputArray.Length ; i++){
			if (inputArray[i].y < min)
				min = inputArray[i].y;
		}
		return min;
	}
}

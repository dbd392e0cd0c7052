/*
 * Holds a shareable set of hue, value and color-group settings; editing it sets update so that
 * adjusters using it reload these values on their next edit-mode Update.
 */
using UnityEngine;
using System.Collections.Generic;

public class UV_Adjuster_Ultra_Object : ScriptableObject {
	public List<Vector2> colors1;
	public List<Vector2> colors2;
	public List<Vector2> colors3;
	public List<Vector2> colors4;

	[HideInInspector]
	public bool selectiveHue;
	[HideInInspector]
	public float hue;
	[HideInInspector]
	public float hue1;
	[HideInInspector]
	public float hue2;
	[HideInInspector]
	public float hue3;
	[HideInInspector]
	public float hue4;
	[HideInInspector]
	public float value;
	[HideInInspector]
	public bool update;
	public void OnValidate () {
		update = true;
	}
}

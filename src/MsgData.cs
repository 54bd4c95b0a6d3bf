using UnityEngine;

/// <summary>
/// A floating message for CSS6_1: text shown at pos, moved by move over time seconds after delay,
/// fading out over the last fadeTime seconds.
/// </summary>
public class MsgData
{
	public string text;
	public Vector3 pos;
	public Vector3 move;
	public float time;
	public float fadeTime;
	public float delay;
}

/*
 * Wraps LeanTween and iTween calls behind one persistent singleton that animates position, colour,
 * scale, shakes and UILabel numbers on a given GameObject. Each simple wrapper takes a target, a
 * value, a duration and a start delay, and starts one tween. Position and uniform scale "To" calls
 * go through LeanTween; the other families build an iTween argument hash. The composite effects
 * chain these wrappers: ScalePingPong runs ScaleTo and then a delayed ScaleBase coroutine, and
 * ScaleAndMovePosY splits its time between ScalePingPong, MoveToY and a DelayRemove coroutine. The
 * label methods cancel every tween already on the label's GameObject before starting a
 * LeanTween.value tween that rewrites the text.
 */
using System;
using System.Collections;
using UnityEngine;

public class CSActionManager : TSingleton<CSActionManager>
{
	static Action ur; 


	/// <summary>
	/// Keeps one manager alive. FindObjectsOfType also counts this instance, so a length above one
	/// means another manager already exists and this GameObject is destroyed. Otherwise the object
	/// survives scene loads, and so do the coroutines it runs.
	/// </summary>
	protected override void Awake ()
	{
		if (GameObject.FindObjectsOfType <CSActionManager> ().Length > 1)
		{
			GameObject.Destroy (base.gameObject);
		}

		else
		{
			GameObject.DontDestroyOnLoad (base.gameObject);
		}
	}

	/// <summary>
	/// LeanTween moves the local position with linear easing after a_Delay seconds. Only a_GO,
	/// a_Pos, a_Time and a_Delay reach the tween; a_isLocal and a_Type are not read. The X, Y and Z
	/// variants below follow the same rule for a single axis.
	/// </summary>
	public void MoveTo (GameObject a_GO, Vector3 a_Pos, float a_Time, float a_Delay, bool a_isLocal = true, iTween.EaseType a_Type = iTween.EaseType.linear) 
	{
		LeanTween.moveLocal (a_GO, a_Pos, a_Time).setDelay(a_Delay).setEase (LeanTweenType.linear);
	}

	public void MoveToX (GameObject a_GO, float a_Pos, float a_Time, float a_Delay, bool a_isLocal = true, iTween.EaseType a_Type = iTween.EaseType.linear) 
	{
		LeanTween.moveLocalX (a_GO, a_Pos, a_Time).setDelay (a_Delay).setEase (LeanTweenType.linear);
	}

	public void MoveToY (GameObject a_GO, float a_Pos, float a_Time, float a_Delay, bool a_isLocal = true, iTween.EaseType a_Type = iTween.EaseType.linear) 
	{
		LeanTween.moveLocalY (a_GO, a_Pos, a_Time).setDelay (a_Delay).setEase (LeanTweenType.linear);
	}

	public void MoveToZ (GameObject a_GO, float a_Pos, float a_Time, float a_Delay, bool a_isLocal = true, iTween.EaseType a_Type = iTween.EaseType.linear) 
	{
		LeanTween.moveLocalZ (a_GO, a_Pos, a_Time).setDelay (a_Delay).setEase (LeanTweenType.linear);
	}

	/// <summary>
	/// The MoveBy family passes every argument into an iTween hash, including isLocal and the ease
	/// type. The single-axis variants set only the "x", "y" or "z" key, so iTween changes only that
	/// axis.
	/// </summary>
	public void MoveBy (GameObject a_GO, Vector3 a_Pos, float a_Time, float a_Delay, bool a_isLocal = true, iTween.EaseType a_Type = iTween.EaseType.linear) 
	{
		iTween.MoveBy (a_GO, iTween.Hash ("isLocal", a_isLocal, "position", a_Pos, "time", a_Time, "delay", a_Delay, "easeType", a_Type));
	}

	public void MoveByX (GameObject a_GO, float a_Pos, float a_Time, float a_Delay, bool a_isLocal = true, iTween.EaseType a_Type = iTween.EaseType.linear) 
	{
		iTween.MoveBy (a_GO, iTween.Hash ("isLocal", a_isLocal, "x", a_Pos, "time", a_Time, "delay", a_Delay, "easeType", a_Type));
	}

	public void MoveByY (GameObject a_GO, float a_Pos, float a_Time, float a_Delay, bool a_isLocal = true, iTween.EaseType a_Type = iTween.EaseType.linear) 
	{
		iTween.MoveBy (a_GO, iTween.Hash ("isLocal", a_isLocal, "y", a_Pos, "time", a_Time, "delay", a_Delay, "easeType", a_Type));
	}

	public void MoveByZ (GameObject a_GO, float a_Pos, float a_Time, float a_Delay, bool a_isLocal = true, iTween.EaseType a_Type = iTween.EaseType.linear) 
	{
		iTween.MoveBy (a_GO, iTween.Hash ("isLocal", a_isLocal, "z", a_Pos, "time", a_Time, "delay", a_Delay, "easeType", a_Type));
	}

	/// <summary>
	/// Starts an iTween "From" tween: the object is placed at the given values and animates back to
	/// where it was. The axis variants below do this for one component.
	/// </summary>
	public void MoveFrom (GameObject a_GO, Vector3 a_Pos, float a_Time, float a_Delay, bool a_isLocal = true, iTween.EaseType a_Type = iTween.EaseType.linear) 
	{
		iTween.MoveFrom (a_GO, iTween.Hash ("isLocal", a_isLocal, "position", a_Pos, "time", a_Time, "delay", a_Delay, "easeType", a_Type));
	}

	public void MoveFromX (GameObject a_GO, float a_Pos, float a_Time, float a_Delay, bool a_isLocal = true, iTween.EaseType a_Type = iTween.EaseType.linear) 
	{
		iTween.MoveFrom (a_GO, iTween.Hash ("isLocal", a_isLocal, "x", a_Pos, "time", a_Time, "delay", a_Delay, "easeType", a_Type));
	}

	public void MoveFromY (GameObject a_GO, float a_Pos, float a_Time, float a_Delay, bool a_isLocal = true, iTween.EaseType a_Type = iTween.EaseType.linear) 
	{
		iTween.MoveFrom (a_GO, iTween.Hash ("isLocal", a_isLocal, "y", a_Pos, "time", a_Time, "delay", a_Delay, "easeType", a_Type));
	}

	public void MoveFromZ (GameObject a_GO, float a_Pos, float a_Time, float a_Delay, bool a_isLocal = true, iTween.EaseType a_Type = iTween.EaseType.linear) 
	{
		iTween.MoveFrom (a_GO, iTween.Hash ("isLocal", a_isLocal, "z", a_Pos, "time", a_Time, "delay", a_Delay, "easeType", a_Type));
	}

	/// <summary>
	/// The colour wrappers take no isLocal flag. The R, G, B and A variants set only one channel
	/// key, so one channel can fade, for example alpha alone, while the others stay as they are.
	/// </summary>
	public void ColorTo (GameObject a_GO, Color a_Color, float a_Time, float a_Delay, iTween.EaseType a_Type = iTween.EaseType.linear) 
	{
		iTween.ColorTo (a_GO, iTween.Hash ("color", a_Color, "time", a_Time, "delay", a_Delay, "easeType", a_Type));
	}

	public void ColorToR (GameObject a_GO, float a_Color, float a_Time, float a_Delay, iTween.EaseType a_Type = iTween.EaseType.linear) 
	{
		iTween.ColorTo (a_GO, iTween.Hash ("r", a_Color, "time", a_Time, "delay", a_Delay, "easeType", a_Type));
	}

	public void ColorToG (GameObject a_GO, float a_Color, float a_Time, float a_Delay, iTween.EaseType a_Type = iTween.EaseType.linear) 
	{
		iTween.ColorTo (a_GO, iTween.Hash ("g", a_Color, "time", a_Time, "delay", a_Delay, "easeType", a_Type));
	}

	public void ColorToB (GameObject a_GO, float a_Color, float a_Time, float a_Delay, iTween.EaseType a_Type = iTween.EaseType.linear) 
	{
		iTween.ColorTo (a_GO, iTween.Hash ("b", a_Color, "time", a_Time, "delay", a_Delay, "easeType", a_Type));
	}

	public void ColorToA (GameObject a_GO, float a_Color, float a_Time, float a_Delay, iTween.EaseType a_Type = iTween.EaseType.linear) 
	{
		iTween.ColorTo (a_GO, iTween.Hash ("a", a_Color, "time", a_Time, "delay", a_Delay, "easeType", a_Type));
	}

	public void ColorFrom (GameObject a_GO, Color a_Color, float a_Time, float a_Delay, iTween.EaseType a_Type = iTween.EaseType.linear) 
	{
		iTween.ColorFrom (a_GO, iTween.Hash ("color", a_Color, "time", a_Time, "delay", a_Delay, "easeType", a_Type));
	}

	public void ColorFromR (GameObject a_GO, float a_Color, float a_Time, float a_Delay, iTween.EaseType a_Type = iTween.EaseType.linear) 
	{
		iTween.ColorFrom (a_GO, iTween.Hash ("r", a_Color, "time", a_Time, "delay", a_Delay, "easeType", a_Type));
	}

	public void ColorFromG (GameObject a_GO, float a_Color, float a_Time, float a_Delay, iTween.EaseType a_Type = iTween.EaseType.linear) 
	{
		iTween.ColorFrom (a_GO, iTween.Hash ("g", a_Color, "time", a_Time, "delay", a_Delay, "easeType", a_Type));
	}

	public void ColorFromB (GameObject a_GO, float a_Color, float a_Time, float a_Delay, iTween.EaseType a_Type = iTween.EaseType.linear) 
	{
		iTween.ColorFrom (a_GO, iTween.Hash ("b", a_Color, "time", a_Time, "delay", a_Delay, "easeType", a_Type));
	}

	public void ColorFromA (GameObject a_GO, float a_Color, float a_Time, float a_Delay, iTween.EaseType a_Type = iTween.EaseType.linear) 
	{
		iTween.ColorFrom (a_GO, iTween.Hash ("a", a_Color, "time", a_Time, "delay", a_Delay, "easeType", a_Type));
	}

	/// <summary>
	/// Uniform scaling goes through LeanTween with linear easing, unlike the per-axis ScaleToX/Y/Z
	/// below, which use iTween and forward isLocal and the ease type. a_isLocal and a_Type are not
	/// read here.
	/// </summary>
	public void ScaleTo (GameObject a_GO, Vector3 a_Scale, float a_Time, float a_Delay, bool a_isLocal = true, iTween.EaseType a_Type = iTween.EaseType.linear) 
	{
		LeanTween.scale (a_GO, a_Scale, a_Time).setDelay (a_Delay).setEase (LeanTweenType.linear);
	}

	public void ScaleToX (GameObject a_GO, float a_Scale, float a_Time, float a_Delay, bool a_isLocal = true, iTween.EaseType a_Type = iTween.EaseType.linear) 
	{
		iTween.ScaleTo (a_GO, iTween.Hash ("isLocal", a_isLocal, "x", a_Scale, "time", a_Time, "delay", a_Delay, "easeType", a_Type));
	}

	public void ScaleToY (GameObject a_GO, float a_Scale, float a_Time, float a_Delay, bool a_isLocal = true, iTween.EaseType a_Type = iTween.EaseType.linear) 
	{
		iTween.ScaleTo (a_GO, iTween.Hash ("isLocal", a_isLocal, "y", a_Scale, "time", a_Time, "delay", a_Delay, "easeType", a_Type));
	}

	public void ScaleToZ (GameObject a_GO, float a_Scale, float a_Time, float a_Delay, bool a_isLocal = true, iTween.EaseType a_Type = iTween.EaseType.linear) 
	{
		iTween.ScaleTo (a_GO, iTween.Hash ("isLocal", a_isLocal, "z", a_Scale, "time", a_Time, "delay", a_Delay, "easeType", a_Type));
	}

	public void ScaleBy (GameObject a_GO, Vector3 a_Scale, float a_Time, float a_Delay, bool a_isLocal = true, iTween.EaseType a_Type = iTween.EaseType.linear) 
	{
		iTween.ScaleBy (a_GO, iTween.Hash ("isLocal", a_isLocal, "scale", a_Scale, "time", a_Time, "delay", a_Delay, "easeType", a_Type));
	}

	public void ScaleByX (GameObject a_GO, float a_Scale, float a_Time, float a_Delay, bool a_isLocal = true, iTween.EaseType a_Type = iTween.EaseType.linear) 
	{
		iTween.ScaleBy (a_GO, iTween.Hash ("isLocal", a_isLocal, "x", a_Scale, "time", a_Time, "delay", a_Delay, "easeType", a_Type));
	}

	public void ScaleByY (GameObject a_GO, float a_Scale, float a_Time, float a_Delay, bool a_isLocal = true, iTween.EaseType a_Type = iTween.EaseType.linear) 
	{
		iTween.ScaleBy (a_GO, iTween.Hash ("isLocal", a_isLocal, "y", a_Scale, "time", a_Time, "delay", a_Delay, "easeType", a_Type));
	}

	public void ScaleByZ (GameObject a_GO, float a_Scale, float a_Time, float a_Delay, bool a_isLocal = true, iTween.EaseType a_Type = iTween.EaseType.linear) 
	{
		iTween.ScaleBy (a_GO, iTween.Hash ("isLocal", a_isLocal, "z", a_Scale, "time", a_Time, "delay", a_Delay, "easeType", a_Type));
	}

	public void ScaleFrom (GameObject a_GO, Vector3 a_Scale, float a_Time, float a_Delay, bool a_isLocal = true, iTween.EaseType a_Type = iTween.EaseType.linear) 
	{
		iTween.ScaleFrom (a_GO, iTween.Hash ("isLocal", a_isLocal, "scale", a_Scale, "time", a_Time, "delay", a_Delay, "easeType", a_Type));
	}

	public void ScaleFromX (GameObject a_GO, float a_Scale, float a_Time, float a_Delay, bool a_isLocal = true, iTween.EaseType a_Type = iTween.EaseType.linear) 
	{
		iTween.ScaleFrom (a_GO, iTween.Hash ("isLocal", a_isLocal, "x", a_Scale, "time", a_Time, "delay", a_Delay, "easeType", a_Type));
	}

	public void ScaleFromY (GameObject a_GO, float a_Scale, float a_Time, float a_Delay, bool a_isLocal = true, iTween.EaseType a_Type = iTween.EaseType.linear) 
	{
		iTween.ScaleFrom (a_GO, iTween.Hash ("isLocal", a_isLocal, "y", a_Scale, "time", a_Time, "delay", a_Delay, "easeType", a_Type));
	}

	public void ScaleFromZ (GameObject a_GO, float a_Scale, float a_Time, float a_Delay, bool a_isLocal = true, iTween.EaseType a_Type = iTween.EaseType.linear) 
	{
		iTween.ScaleFrom (a_GO, iTween.Hash ("isLocal", a_isLocal, "z", a_Scale, "time", a_Time, "delay", a_Delay, "easeType", a_Type));
	}

	/// <summary>
	/// The shake wrappers take an iTween loop type instead of an ease type, with no looping by
	/// default. Each variant shakes all axes by an amount vector or a single axis by a float.
	/// </summary>
	public void ShakePosition (GameObject a_GO, Vector3 a_Amount, float a_Time, float a_Delay, bool a_isLocal = true, iTween.LoopType a_Type = iTween.LoopType.none) 
	{
		iTween.ShakePosition (a_GO, iTween.Hash ("isLocal", a_isLocal, "amount", a_Amount, "time", a_Time, "delay", a_Delay, "looptype", a_Type));
	}

	public void ShakePositionX (GameObject a_GO, float a_PosX, float a_Time, float a_Delay, bool a_isLocal = true, iTween.LoopType a_Type = iTween.LoopType.none) 
	{
		iTween.ShakePosition (a_GO, iTween.Hash ("isLocal", a_isLocal, "x", a_PosX, "time", a_Time, "delay", a_Delay, "looptype", a_Type));
	}

	public void ShakePositionY (GameObject a_GO, float a_PosY, float a_Time, float a_Delay, bool a_isLocal = true, iTween.LoopType a_Type = iTween.LoopType.none) 
	{
		iTween.ShakePosition (a_GO, iTween.Hash ("isLocal", a_isLocal, "y", a_PosY, "time", a_Time, "delay", a_Delay, "looptype", a_Type));
	}

	public void ShakePositionZ (GameObject a_GO, float a_PosZ, float a_Time, float a_Delay, bool a_isLocal = true, iTween.LoopType a_Type = iTween.LoopType.none) 
	{
		iTween.ShakePosition (a_GO, iTween.Hash ("isLocal", a_isLocal, "z", a_PosZ, "time", a_Time, "delay", a_Delay, "looptype", a_Type));
	}

	public void ShakeRotation (GameObject a_GO, Vector3 a_Amount, float a_Time, float a_Delay, bool a_isLocal = true, iTween.LoopType a_Type = iTween.LoopType.none) 
	{
		iTween.ShakeRotation (a_GO, iTween.Hash ("isLocal", a_isLocal, "amount", a_Amount, "time", a_Time, "delay", a_Delay, "loopType", a_Type));
	}

	public void ShakeRotationX (GameObject a_GO, float a_RotX, float a_Time, float a_Delay, bool a_isLocal = true, iTween.LoopType a_Type = iTween.LoopType.none) 
	{
		iTween.ShakeRotation (a_GO, iTween.Hash ("isLocal", a_isLocal, "x", a_RotX, "time", a_Time, "delay", a_Delay, "loopType", a_Type));
	}

	public void ShakeRotationY (GameObject a_GO, float a_RotY, float a_Time, float a_Delay, bool a_isLocal = true, iTween.LoopType a_Type = iTween.LoopType.none) 
	{
		iTween.ShakeRotation (a_GO, iTween.Hash ("isLocal", a_isLocal, "y", a_RotY, "time", a_Time, "delay", a_Delay, "loopType", a_Type));
	}

	public void ShakeRotationZ (GameObject a_GO, float a_RotZ, float a_Time, float a_Delay, bool a_isLocal = true, iTween.LoopType a_Type = iTween.LoopType.none) 
	{
		iTween.ShakeRotation (a_GO, iTween.Hash ("isLocal", a_isLocal, "z", a_RotZ, "time", a_Time, "delay", a_Delay, "loopType", a_Type));
	}

	public void ShakeScale (GameObject a_GO, Vector3 a_Amount, float a_Time, float a_Delay, bool a_isLocal = true, iTween.LoopType a_Type = iTween.LoopType.none) 
	{
		iTween.ShakeScale (a_GO, iTween.Hash ("isLocal", a_isLocal, "amount", a_Amount, "time", a_Time, "delay", a_Delay, "loopType", a_Type));
	}

	public void ShakeScaleX (GameObject a_GO, float a_ShakeX, float a_Time, float a_Delay, bool a_isLocal = true, iTween.LoopType a_Type = iTween.LoopType.none) 
	{
		iTween.ShakeScale (a_GO, iTween.Hash ("isLocal", a_isLocal, "x", a_ShakeX, "time", a_Time, "delay", a_Delay, "loopType", a_Type));
	}

	public void ShakeScaleY (GameObject a_GO, float a_ShakeY, float a_Time, float a_Delay, bool a_isLocal = true, iTween.LoopType a_Type = iTween.LoopType.none) 
	{
		iTween.ShakeScale (a_GO, iTween.Hash ("isLocal", a_isLocal, "y", a_ShakeY, "time", a_Time, "delay", a_Delay, "loopType", a_Type));
	}

	public void ShakeScaleZ (GameObject a_GO, float a_ShakeZ, float a_Time, float a_Delay, bool a_isLocal = true, iTween.LoopType a_Type = iTween.LoopType.none) 
	{
		iTween.ShakeScale (a_GO, iTween.Hash ("isLocal", a_isLocal, "z", a_ShakeZ, "time", a_Time, "delay", a_Delay, "loopType", a_Type));
	}


	/// <summary>
	/// Scales toward a_Scale and then back to the scale the object had when this method was called.
	/// The first a_Time minus a_BaseTime seconds grow the object, and the last a_BaseTime seconds
	/// return it. For example, a_Time 0.5 and a_BaseTime 0.1 grow it for 0.4 s and shrink it for
	/// 0.1 s. If a_Time is not above a_BaseTime, fChangeTime is zero or negative.
	/// </summary>
	public void ScalePingPong (GameObject a_GO, Vector3 a_Scale, float a_Time, float a_Delay, float a_BaseTime = 0.1f, bool a_isLocal = true, iTween.EaseType a_Type = iTween.EaseType.linear) 
	{		
		float fChangeTime = a_Time - a_BaseTime;

		ScaleTo (a_GO, a_Scale, fChangeTime, a_Delay, a_isLocal, a_Type);

		// The scale is read now, before the tween changes it, so the coroutine knows which scale
		// to return to. a_isLocal chooses between localScale and lossyScale.
		Vector3 sc = Vector3.one;
		if (a_isLocal) 
		{
			sc = a_GO.transform.localScale;
		}

		else 
		{
			sc = a_GO.transform.lossyScale;
		}

		// The return tween is timed to start when the growth tween ends: its delay plus its
		// duration.
		StartCoroutine (ScaleBase (a_GO, sc, a_BaseTime, fChangeTime + a_Delay, a_isLocal, a_Type));
	}

	/// <summary>
	/// Splits time into a pop-scale phase of 40% and a vertical move of 60%, then destroys obj. For
	/// time 1 and delay 0, scaling lasts 0.4 s (0.28 s growing, 0.12 s returning), the move runs
	/// from 0.4 s to 1.0 s, and the object is destroyed at 1.0 s.
	/// </summary>
	public void ScaleAndMovePosY(GameObject obj, Vector3 ratio, float posY, float time, float delay, bool isLocal = true, iTween.EaseType type = iTween.EaseType.linear)
	{
		float fTime = time;
		float fDelay = delay;
		float fScaleTime = fTime * 0.4f;
		// The base time is 30% of the scale phase, so within that phase 70% is spent growing and
		// 30% returning.
		float fBaseTime = fScaleTime * 0.3f;
		float fMoveTime = fTime * 0.6f;

		// The move waits until the scale ping-pong has fully finished.
		float fMoveDelay = fScaleTime + fDelay;

		ScalePingPong (obj, ratio, fScaleTime, fDelay, fBaseTime, isLocal, type);
		MoveToY (obj, posY, fMoveTime, fMoveDelay, isLocal, type);

		// The delay equals the end of the move, so destruction happens only after the last tween
		// has finished. obj is gone afterwards, and callers must not reuse it.
		StartCoroutine (DelayRemove (obj, fMoveTime + fMoveDelay));
	}




	/// <summary>
	/// Waits in a coroutine and then starts the tween with a zero delay, because the waiting has
	/// already been done here.
	/// </summary>
	IEnumerator ScaleBase (GameObject a_GO, Vector3 a_Scale, float a_Time, float a_Delay, bool a_isLocal, iTween.EaseType a_Type = iTween.EaseType.linear)
	{
		yield return new WaitForSeconds (a_Delay);

		ScaleTo (a_GO, a_Scale, a_Time, 0.0f, a_isLocal, a_Type);
	}

	/// <summary>
	/// Destroys the object after a delay. The coroutine runs on this manager, so a pending removal
	/// still fires after a scene load.
	/// </summary>
	IEnumerator DelayRemove (GameObject a_GO, float a_Delay)
	{
		yield return new WaitForSeconds (a_Delay);

		GameObject.Destroy (a_GO);
	}

  
	/// <summary>
	/// Counts a label's number from a_StartValue to a_EndedValue with easeOutQuad, showing rounded
	/// integers. When a tween is already running on the label's object, it is cancelled and
	/// counting restarts from the number currently shown, so repeated calls continue smoothly
	/// rather than jumping back.
	/// </summary>
	public void OnUpdateLabelValue (UILabel a_TargetLabel, float a_StartValue, float a_EndedValue, float a_Time = 0.5f, float a_Delay = 0.0f)
	{
		if (a_TargetLabel != null) 
		{
			// An empty label gets "0" so that the text can be parsed below.
			if (string.IsNullOrEmpty (a_TargetLabel.text ))
			{
				a_TargetLabel.text = "0";
			}

			if( LeanTween.isTweening( a_TargetLabel.gameObject ) )
			{
				// This cancels every LeanTween on the label's GameObject, not only earlier count
				// tweens. float.Parse then requires the current text to be numeric.
				LeanTween.cancel( a_TargetLabel.gameObject );

				a_StartValue = float.Parse ( a_TargetLabel.text );
			}

			int leanTweenId = LeanTween.value( a_TargetLabel.gameObject, a_StartValue, a_EndedValue, a_Time ).id;
		
			// The descriptor is looked up by id so that the update callback, delay and ease can be
			// attached to the value tween that was just created.
			LTDescr descr = LeanTween.descr( leanTweenId );
			if( descr != null )
			{
				descr.setOnUpdate (
					(float a_Value) =>
					{
						if (string.IsNullOrEmpty (a_TargetLabel.text) == false)
						{
							// While the tween runs, the text must be a plain integer string for
							// long.Parse. Once the label shows the truncated end value, later
							// updates leave it alone. For example, an end value of 99.7 stops
							// updates once the label reads 99.
							long endedValue = long.Parse (a_TargetLabel.text);
							if (endedValue != (long)a_EndedValue) 
							{
								long compareNum = long.Parse (a_TargetLabel.text);
								// The eased value is rounded to the nearest integer, so 49.6 shows
								// as 50. The text is assigned only when that integer changes,
								// which avoids rewriting the label on every frame.
								long resultValue = Mathf.RoundToInt (a_Value);

								if (compareNum != resultValue) 
								{
									a_TargetLabel.text = resultValue.ToString ();
								}
							}
						}
					}
				).setDelay( a_Delay ).setEase( LeanTweenType.easeOutQuad );
			}
		}
	}

	/// <summary>
	/// Animates a label by formatting the raw float through a_Format on each update, for example
	/// with a format that keeps decimals. Any tween already on the label's object is cancelled
	/// first, and no ease is set here.
	/// </summary>
	public void OnUpdateLabelFormatValue (UILabel a_TargetLabel, float a_StartValue, float a_EndedValue, string a_Format, float a_Time = 0.5f, float a_Delay = 0.0f)
	{
		if (a_TargetLabel != null) 
		{
			if( LeanTween.isTweening( a_TargetLabel.gameObject ) )
			{
				LeanTween.cancel( a_TargetLabel.gameObject );
			}

			// The start value is written immediately so that the label already shows it during
			// a_Delay, before the first update.
			a_TargetLabel.text = string.Format (a_Format, a_StartValue);

			LeanTween.value( a_TargetLabel.gameObject, a_StartValue, a_EndedValue, a_Time ).setDelay( a_Delay ).setOnUpdate (
				(float a_Value) =>
				{
					a_TargetLabel.text = string.Format( a_Format, a_Value );
				}
			);
		}
	}


	/// <summary>
	/// Pulses a GameObject toward a_Scale and back, with LeanTween ping-pong and a loop count of 1.
	/// All tweens on the target are cancelled first.
	/// </summary>
	public void OnScalePingPong( GameObject a_TargetGO, Vector3 a_Scale, float a_Time = 0.2f, float a_Delay = 0.0f )
	{
		if( a_TargetGO != null )
		{
			LeanTween.cancel(a_TargetGO);

			// Resetting to unit scale makes every pulse start from 1, even when an earlier pulse
			// was cancelled partway through.
			a_TargetGO.transform.localScale = Vector3.one;

			LeanTween.scale( a_TargetGO, a_Scale, a_Time ).setDelay( a_Delay ).setLoopPingPong( 1 ).setOnComplete
			(
				()=>
				{
				}
			);
		}
	}
}

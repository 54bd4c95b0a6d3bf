/*
 * Persistent singleton that drives LeanTween animations on GameObjects. It offers straight moves,
 * two-leg moves that first swing the opposite way and then settle, decaying shakes, a staggered
 * slide of a transform's children and an orthographic camera zoom. Most methods end by cancelling
 * every tween on the target from the completion callback, which also stops infinite-repeat tweens
 * started alongside. The two-leg moves get their first-leg target from the private helper
 * GetDirectionValue. They take that leg's duration from m_Time and the pause between legs from
 * m_Delay.
 */
using UnityEngine;

public class CSActTweenManager : TSingleton<CSActTweenManager>
{
	/// <summary>
	/// Pause inserted between the first and second leg of the two-leg moves; with 0 the second leg
	/// starts as soon as the first completes.
	/// </summary>
	private float m_Delay = 0f;
	/// <summary>
	/// Size of the opposite-direction swing that GetDirectionValue returns for the first leg.
	/// </summary>
	private float m_Distance = 30f;
	/// <summary>
	/// Duration in seconds of the first leg of every two-leg move; the caller's time argument only
	/// sets the second leg.
	/// </summary>
	private float m_Time = 0.3f;
	/// <summary>
	/// Ease of the first leg in ActMoveDW, ActMoveLT and ActMoveRT, which take no start-ease
	/// argument.
	/// </summary>
	private LeanTweenType m_Type = LeanTweenType.linear;

	/// <summary>
	/// When more than one instance exists at Awake, this one destroys its own GameObject; otherwise
	/// it is kept across scene loads.
	/// </summary>
	protected override void 	Awake()
	{
		if (GameObject.FindObjectsOfType<CSActTweenManager>().Length > 1)
		{
			Destroy(gameObject);
		}
		else
		{
			DontDestroyOnLoad(gameObject);
		}
	}

	public void	ActCancel(GameObject a_Target)
	{
		// Stops every LeanTween running on the target, whichever method started it.
		LeanTween.cancel(a_Target);
	}

	public void	ActMoveY(GameObject a_Target, float a_PosY, float a_Time, float a_Delay)
	{
        // Cancelling first makes a second call replace the running move instead of competing with
        // it for the same axis.
        ActCancel(a_Target);
        LeanTween.moveLocalY (a_Target.gameObject, a_PosY, a_Time).setDelay (a_Delay).setEase (LeanTweenType.easeOutExpo).setOnComplete (() => 
        {
            ActCancel(a_Target);
        });
	}

	public void	ActMove(GameObject a_Target, Vector3 a_Pos, float a_Time, float a_Delay, bool a_IsLocal = true, LeanTweenType a_Type = LeanTweenType.linear)
	{
        ActCancel(a_Target);
        // Local mode tweens localPosition, so a_Pos is relative to the parent; otherwise a_Pos is
        // a world position.
        if (true == a_IsLocal)
        {
            LeanTween.moveLocal (a_Target, a_Pos, a_Time).setDelay (a_Delay).setEase (a_Type).setOnComplete (() => {
                ActCancel(a_Target);
            });
        }
        else
        {
            LeanTween.move (a_Target, a_Pos, a_Time).setDelay (a_Delay).setEase (a_Type).setOnComplete (() => {
                ActCancel(a_Target);
            });
        }
	}

	public void	ActMoveUP(GameObject a_Target, float a_PosTo, float a_Time, float a_Delay, bool a_IsLocal = true, LeanTweenType a_StartType = LeanTweenType.linear, LeanTweenType a_EndedType = LeanTweenType.linear)
	{
		// Worked example in local mode with a_PosTo 100: _posY is -30, so the target goes to y -30
		// in 0.3 s after a_Delay, then to 100 over a_Time.
		float _posY = GetDirectionValue(a_IsLocal, a_PosTo);

		if(true == a_IsLocal)
		{
			LeanTween.moveLocalY(a_Target, _posY, m_Time).setDelay(a_Delay).setEase(a_StartType).setOnComplete(()=>{
				LeanTween.moveLocalY(a_Target, a_PosTo, a_Time).setDelay(m_Delay).setEase(a_EndedType).setOnComplete(()=>{
                    ActCancel(a_Target);
				});
			});
		}
		else
		{
			// In world mode both legs are offsets from the world position read at call time, so
			// both targets are fixed here, before the delay runs.
			Vector3 firstPos = new Vector3(a_Target.transform.position.x, a_Target.transform.position.y + _posY, a_Target.transform.position.z);
			Vector3 secondPos = new Vector3(a_Target.transform.position.x, a_Target.transform.position.y + a_PosTo, a_Target.transform.position.z);

			LeanTween.move(a_Target, firstPos, m_Time).setDelay(a_Delay).setEase(a_StartType).setOnComplete(()=>{
				LeanTween.move(a_Target, secondPos, a_Time).setDelay(m_Delay).setEase(a_EndedType).setOnComplete(()=>{
                    ActCancel(a_Target);
				});
			});
		}
	}

	public void	ActMoveDW(GameObject a_Target, float a_PosTo, float a_Time, float a_Delay, bool a_IsLocal = true, LeanTweenType a_Type = LeanTweenType.linear)
	{
		// Both targets are negated: with a_PosTo 100, _posY is -30, so the first leg goes to y 30
		// and the second to y -100.
		float _posY = GetDirectionValue(a_IsLocal, a_PosTo);
		
		if(true == a_IsLocal)
		{
			LeanTween.moveLocalY(a_Target, -_posY, m_Time).setDelay(a_Delay).setEase(m_Type).setOnComplete(()=>{
				LeanTween.moveLocalY(a_Target, -a_PosTo, a_Time).setDelay(m_Delay).setEase(a_Type).setOnComplete(()=>{
                    ActCancel(a_Target);
				});
			});
		}
		else
		{
		}
	}

	public void	ActMoveLT(GameObject a_Target, float a_PosTo, float a_Time, float a_Delay, bool a_IsLocal = true, LeanTweenType a_Type = LeanTweenType.linear)
	{
		// Same scheme as ActMoveDW on the x axis: a_PosTo 100 gives a first leg to x 30 and a
		// second to x -100.
		float _posX = GetDirectionValue(a_IsLocal, a_PosTo);
		
		if(true == a_IsLocal)
		{
			LeanTween.moveLocalX(a_Target, -_posX, m_Time).setDelay(a_Delay).setEase(m_Type).setOnComplete(()=>{
				LeanTween.moveLocalX(a_Target, -a_PosTo, a_Time).setDelay(m_Delay).setEase(a_Type).setOnComplete(()=>{
                    ActCancel(a_Target);
				});
			});
		}
		else
		{
		}
	}

	public void	ActMoveRT(GameObject a_Target, float a_PosTo, float a_Time, float a_Delay, bool a_IsLocal = true, LeanTweenType a_Type = LeanTweenType.linear)
	{
		// Unlike ActMoveLT, the values are not negated: a_PosTo 100 sends x to -30, then to 100.
		float _posX = GetDirectionValue(a_IsLocal, a_PosTo);
		
		if(true == a_IsLocal)
		{
			LeanTween.moveLocalX(a_Target, _posX, m_Time).setDelay(a_Delay).setEase(m_Type).setOnComplete(()=>{
				LeanTween.moveLocalX(a_Target, a_PosTo, a_Time).setDelay(m_Delay).setEase(a_Type).setOnComplete(()=>{
                    ActCancel(a_Target);
				});
			});
		}
		else
		{
		}
	}

	/// <summary>
	/// Fixed Perlin sample coordinate, so ActShake gets the same amplitude on every call.
	/// </summary>
	private float jumpIter = 9.5f;
	public void 	ActShake( GameObject a_Target, float period = 0.42f, float a_Time = 1.6f)
	{
		// Mathf.PerlinNoise yields roughly 0 to 1, so the starting rotation amplitude is roughly 0
		// to 10.
		float scale = Mathf.PerlinNoise( jumpIter, 0.0f ) * 10.0f;
		float factor = scale * 1.0f;
		
		float shakePeriod = 0.42f;
		float shakeTime = 1.6f;
		
		shakePeriod = period;
		shakeTime = a_Time;
		
		// This rotation repeats forever via setRepeat(-1). It stops only when the value tween
		// below completes and cancels all tweens on the target.
		LTDescr shakeTween = LeanTween.rotateAroundLocal(a_Target, Vector3.forward, factor, (float)shakePeriod)
			.setEase(LeanTweenType.easeShake)
				.setLoopClamp()
				.setRepeat(-1);
		// Drives the shake amplitude from factor down to 0 over shakeTime. It rewrites the looping
		// tween's target each frame, so the shake dies out.
		LeanTween.value(a_Target, factor, 0, (float)shakeTime).setEase(LeanTweenType.easeOutQuad).setOnUpdate((float val)=>{
			shakeTween.setTo(Vector3.right * val);
		}).setOnComplete(()=>{
            ActCancel(a_Target);
		});
	}

	public void	ActShakeY(GameObject a_Target, float a_PosY, float a_Time, float a_Delay)
	{
        ActCancel(a_Target);
        // The start height is read before tweening. The curve goes 0, 1, -1, 0, so each pass rises
        // a_PosY above that height, dips a_PosY below it, and returns.
        float _origianlPosY = a_Target.transform.localPosition.y;

		int _count = 5;

		AnimationCurve _curve = new AnimationCurve( new Keyframe(0, 0f),
		                                           new Keyframe(0.25f, 1f),
		                                           new Keyframe(0.75f, -1f),
		                                           new Keyframe(1f, 0f)
		                                           );

		// Five repeats of a_Time/5 each fill a_Time; with a_Time 1, each pass lasts 0.2 s.
		LeanTween.moveLocalY (a_Target.gameObject, _origianlPosY + a_PosY, a_Time/_count).setEase (_curve).setRepeat (_count).setOnComplete(() =>{
            ActCancel(a_Target);
        });

	}

	public void	ActShakeHorizontal(GameObject target, float factor, float period, float time)
	{
		// Works like ActShake but translates on local x, and existing tweens are not cancelled
		// first.
		float originalPosX = target.transform.localPosition.x;
		
		float posX = originalPosX + factor;
		
		AnimationCurve customCurve = new AnimationCurve(
			new Keyframe(0, 0),
			new Keyframe(0.25f, 1f),
			new Keyframe(0.75f, -1f),
			new Keyframe(1f, 0f)
			);
		
		LTDescr shakeTween = LeanTween.moveLocalX(target, posX, period)
			.setEase(customCurve).setLoopClamp().setRepeat(-1);
		
		// Shrinks the loop's x target from originalPosX + factor back to originalPosX over time,
		// so the swing decays. Completion then cancels the infinite loop.
		LeanTween.value(target, posX, originalPosX, time).setEase(LeanTweenType.easeOutQuad).setOnUpdate((float val)=>{
			shakeTween.setTo(new Vector3(val, 0f, 0f));
		}).setOnComplete(()=>{
            ActCancel(target);
		});
	}

	public void	ActZoomIn(GameObject a_Target, Vector3 a_TargetPos, float a_Time, float a_Delay, bool a_IsLocal = true, LeanTweenType a_Type = LeanTweenType.linear)
	{
		if(true == a_IsLocal)
		{
			// The zoomed camera is CS2DAssetManager's UI camera, not a_Target.
			Camera camera = TSingleton<CS2DAssetManager>.Instance.UICamera2D;
			// Orthographic size is tweened to 0.2 while the target slides to the negated x and y
			// of a_TargetPos, bringing that point toward the view centre. Both tweens share delay,
			// ease and duration.
			LeanTween.value(camera.gameObject, camera.orthographicSize, 0.2f, a_Time).setDelay(a_Delay).setEase(a_Type).setOnUpdate((float val)=>
			{
				camera.orthographicSize = val;
			}).setOnComplete(()=>{
                ActCancel(camera.gameObject);
			});

            Vector3 vTo = new Vector3(-a_TargetPos.x, -a_TargetPos.y, a_TargetPos.z);
			LeanTween.moveLocal(a_Target, vTo, a_Time).setDelay(a_Delay).setEase(a_Type).setOnComplete(()=>{
                ActCancel(camera.gameObject);
			});
		}
		else
		{
		}
	}

	public void	ActZoomOut(GameObject a_Target)
	{
	}

	public void	ActMoveYSingle(UIToggle a_Toggle, bool a_IsOn, float a_PosY, float a_Time, float a_Delay)
	{
		// Acts only when the toggle state actually changes, so repeated calls with the same a_IsOn
		// do nothing. The value is set before the tween starts.
		if(null != a_Toggle && a_Toggle.value != a_IsOn)
		{
			a_Toggle.value = a_IsOn;
			LeanTween.cancel (a_Toggle.gameObject);
			LeanTween.moveLocalY (a_Toggle.gameObject, a_PosY, a_Time).setDelay (a_Delay).setEase (LeanTweenType.easeOutExpo);
		}
	}

	public void	ActMoveYChildrens(Transform a_TransParent, float a_PosY, float a_Time, float a_Delay, float a_Interval)
	{
		if(null != a_TransParent)
		{
            // The parent is activated first so its children are visible while they slide.
            if(false == a_TransParent.gameObject.activeSelf)
            {
                a_TransParent.gameObject.SetActive(true);
            }

			for(int i=0; i<a_TransParent.childCount; ++i)
			{
				Transform trans = a_TransParent.GetChild(i);
				// Each child's local y is snapped to 0 and then tweened to a_PosY, with staggered
				// start times; a_Delay 0.1 and a_Interval 0.05 start child 2 at 0.2 s.
				trans.localPosition = new Vector3(trans.localPosition.x, 0, trans.localPosition.z);
				LeanTween.cancel(trans.gameObject);
				LeanTween.moveLocalY (trans.gameObject, a_PosY, a_Time).setDelay (a_Delay + i * a_Interval).setEase (LeanTweenType.easeOutExpo);
			}
		}
	}




	/// <summary>
	/// In local mode the result is -30 for a positive a_Value, 30 for a negative one and 0 for
	/// zero. In world mode it is also multiplied by a_Value*0.1: 50 gives -30*5 = -150, and -50
	/// gives 30*-5 = -150.
	/// </summary>
	private float GetDirectionValue(bool a_IsLocal, float a_Value)
	{
		float __IterNum = 0f;
		float __Ratio = 1;
		
		if(true == a_IsLocal)
		{
			__Ratio = 1;
		}
		else
		{
			__Ratio = a_Value * 0.1f;
		}
		
		// 상
		if(a_Value > 0)
		{
			__IterNum = m_Distance * -1 * __Ratio;
		}
		// 하
		else if(a_Value < 0)
		{
			__IterNum = m_Distance * 1 * __Ratio;
		}

		return __IterNum;
	}

	public void ActMoveTestVertical(GameObject a_Target, float a_PosTo, float a_Time, float a_Delay, bool a_IsLocal = true, LeanTweenType a_Type1 = LeanTweenType.linear, LeanTweenType a_Type2 = LeanTweenType.linear)
	{
		// Runs the same two local legs as ActMoveUP. Its completion callback cancels tweens on the
		// manager's own GameObject rather than on a_Target.
		float _posY = GetDirectionValue(a_IsLocal, a_PosTo);
		
		if(true == a_IsLocal)
		{
			LeanTween.moveLocalY(a_Target, _posY, m_Time).setDelay(a_Delay).setEase(a_Type1).setOnComplete(()=>{
				LeanTween.moveLocalY(a_Target, a_PosTo, a_Time).setDelay(m_Delay).setEase(a_Type2).setOnComplete(()=>{
					ActCancel(this.gameObject);
				});
			});
		}
	}
	
	public void	ActMoveTestHorizontal(GameObject a_Target, float a_PosTo, float a_Time, float a_Delay, bool a_IsLocal = true, LeanTweenType a_Type1 = LeanTweenType.linear, LeanTweenType a_Type2 = LeanTweenType.linear)
	{
		float _posX = GetDirectionValue(a_IsLocal, a_PosTo);
		
		if(true == a_IsLocal)
		{
			LeanTween.moveLocalX(a_Target, _posX, m_Time).setDelay(a_Delay).setEase(a_Type1).setOnComplete(()=>{
				LeanTween.moveLocalX(a_Target, a_PosTo, a_Time).setDelay(m_Delay).setEase(a_Type2).setOnComplete(()=>{
					ActCancel(this.gameObject);
				});
			});
		}
	}
	
	public void	ActZoomInTest(Camera a_Camera, GameObject a_Target, Vector3 a_TargetPos, float a_Time, float a_Delay, bool a_IsLocal = true, LeanTweenType a_Type = LeanTweenType.linear)
	{
		if(true == a_IsLocal)
		{
			Camera camera = a_Camera;
			
			LeanTween.value(camera.gameObject, camera.orthographicSize, 0.2f, a_Time).setDelay(a_Delay).setEase(a_Type).setOnUpdate((float val)=>
			                                                                                                                        {
			camera.orthographicSize = val;
			}).setOnComplete(()=>{
				ActCancel(camera.gameObject);
			});
			
			// Size and local position are saved right after the size tween is created, while still
			// unchanged. They are restored when the move completes, so the zoom snaps back at the
			// end.
			float saveFOV = camera.orthographicSize;
			Vector3 savePos = new Vector3(a_Target.transform.localPosition.x, a_Target.transform.localPosition.y, a_Target.transform.localPosition.z);
			Vector3 vTo = new Vector3(-a_TargetPos.x, -a_TargetPos.y, a_TargetPos.z);
			LeanTween.moveLocal(a_Target, vTo, a_Time).setDelay(a_Delay).setEase(a_Type).setOnComplete(()=>{
				camera.orthographicSize = saveFOV;
				a_Target.transform.localPosition = savePos;
				ActCancel(camera.gameObject);
			});
		}
		else
		{
		}
	}
}

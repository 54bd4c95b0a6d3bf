/*
 * Shows battle phase progress as a row of state icons over a slider and animates the move from the
 * previous phase to the current one. The grid builds one icon per phase, and the icon callback
 * stores each sprite in mStateIconMap, which the later animation steps read. StartTransition
 * captures the phase values and refreshes the grid and slider. It then runs a chain of tweens: the
 * previous icon blinks, the slider fills to the current phase, the current icon blinks, and the
 * shared phase effect is destroyed. MoveUI and FadeOut shrink and fade the panel, then report the
 * start act finished and delete the UI.
 */
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;



public class CSG27_3 : UIManager2
{
	private UISlider mSlider;
	/// <summary>
	/// Index of the last phase, MaxPhase minus one, used as the divisor for slider positions.
	/// </summary>
	private long mMaxPhase;
	private long mCurrentPhase;
	/// <summary>
	/// One below mCurrentPhase; a negative value means there is no previous phase to animate.
	/// </summary>
	private long mPrevPhase;

	/// <summary>
	/// Filled by the icon callback, keyed by phase index from 0 to MaxPhase minus one.
	/// </summary>
	private Dictionary<long, UISprite> mStateIconMap = new Dictionary<long, UISprite>();
	/// <summary>
	/// Created on the previous icon, moved onto the current icon, and destroyed when the current
	/// icon finishes fading in.
	/// </summary>
	private GameObject mPhaseEffect;



    protected override void OnDestroy()
    {
        Release();
    }

	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		base.OnMsg2 (a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);

		// After the base handling, every message received here removes this UI from the UI stack.
		TSingleton<UIPrefabManager>.Instance.RemoveUIStack (this.name);
    }

    #region init
    protected override void InitUIManager()
    {
        base.InitUIManager();
        SpecialControlHandler.Add("g27_3_0_0_0_1_StateIcon", new UIManager2.ProcessSpecialControlFn(Onxxx_g27_3_0_0_0_1_StateIcon));
		SpecialControlHandler.Add("g27_3_0_1_Slider", new UIManager2.ProcessSpecialControlFn(Onxxx_g27_3_0_1_Slider));

		Transform tr = GetUIGameObject("g27_3_0_1_Slider");
		// Cached for SliderUpdate, which tweens this slider directly instead of going through the
		// update callback.
		mSlider = tr.GetComponent<UISlider>();
	}

	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
        if (a_GO != null)
        {
            if (a_GO.name == "g27_3_0_0_Grid")
            {
                // Keys run from 0 to MaxPhase minus one, and each key reaches the icon callback as
                // keyValue.
                a_GridBuilder.ClearAndDestroy(this);
                long maxPhase = CSBattleObjectMgr.Instance.MaxPhase;
                for (int i = 0; i < maxPhase; ++i)
                {
                    SortingData2 src = new SortingData2();
                    src.KeyValue = i;
                    a_GridBuilder.AddData(i, src);
                }

                a_GridBuilder.ReMakeTable(this, false);

                if (mSlider != null)
                {
                    // The slider spans from the first icon to the last, so it is one cell narrower
                    // than the row; with 5 phases and 80-wide cells it is 320 wide.
                    mSlider.backgroundWidget.width = (int)((maxPhase - 1) * a_GridBuilder._OneWidth);
                }
            }

            UIGrid uiGrid = a_GO.GetComponentInParent<UIGrid>();
            if (uiGrid != null)
            {
                uiGrid.repositionNow = true;
            }
        }
    }

	string Onxxx_g27_3_0_0_0_1_StateIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
        string spriteName = string.Empty;
		
		// Phases before the current one get UI_1086, and the current and later phases get UI_1282.
		// Each sprite is also stored so the animation steps can change it later.
		if (keyValue == mCurrentPhase)
		{
            spriteName = "UI_1282";
		}
		else if (keyValue < mCurrentPhase)
		{
			spriteName = "UI_1086";
		}
		else if (keyValue > mCurrentPhase)
		{
			spriteName = "UI_1282";
		}

        UISprite icon = cgo.GetComponent<UISprite>();
        mStateIconMap [keyValue] = icon;

        return spriteName;
	}

	string Onxxx_g27_3_0_1_Slider(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string sztext = string.Empty;

		UISlider slider = cgo.GetComponent<UISlider>();
		if (slider != null)
		{
			//아이콘의 너비값을 받아오고
			//슬라이더의 너비값을 나눠 구한 비율과

			float value = 0;
			if (mPrevPhase >= 0)
			{
				// Uses the first icon's half width as an offset, so the map must already hold key
				// 0 from the grid rebuild.
				float halfWidth = mStateIconMap[0].width / 2f;
				float widthPer = halfWidth / slider.backgroundWidget.width;

				// Example: MaxPhase 5 gives mMaxPhase 4. With previous phase 1, a 40-wide icon and
				// a 400-wide background, widthPer is 0.05 and the value is 0.25 + 0.05 - 0.03 =
				// 0.27, capped at 1.
				value = (float)mPrevPhase / mMaxPhase + widthPer - 0.03f;
				value = Mathf.Min(value, 1.0f);
			}
			slider.value = value;
		}

		return sztext;
	}

    #endregion

	public void StartTransition()
	{
		mMaxPhase = CSBattleObjectMgr.Instance.MaxPhase - 1;
		mCurrentPhase = CSBattleObjectMgr.Instance.CurrentPhase;
		mPrevPhase = mCurrentPhase - 1;
		// The grid is rebuilt first so mStateIconMap holds the icons; the slider update then
		// places the slider at the previous phase before the tweens start.
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g27_3", "g27_3_0_0_Grid", 0);
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g27_3", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g27_3_0_1_Slider");

		PrevStateUpdate();
	}

	void PrevStateUpdate()
	{
		// With no previous phase the blink is skipped and the chain goes straight to the slider
		// step.
		if (mPrevPhase >= 0)
		{
			if (CSUtils.IsDebug())
			{
				Debug.Log("PrevStateUpdate");
			}

			UISprite sprite = mStateIconMap [mPrevPhase];
			sprite.spriteName = "UI_1281";
			sprite.alpha = 1;

			// Kept in mPhaseEffect so CurrentStateUpdate can move it instead of creating a second
			// one.
			mPhaseEffect = TSingleton<CSEffectManager>.Instance.PlayUIEffect ("eff_ui_iconcontinuously", sprite.transform, Vector3.zero, new Vector3(0.4f, 0.4f, 0.4f));

            // Fades the previous icon out over 0.5 seconds, swaps it to UI_1086, fades it back in,
            // then starts the slider step.
            LeanTween.value(sprite.gameObject, (value) =>
            {
                // Skips the alpha write if the icon is destroyed while the tween is still running.
                if (sprite.gameObject != null)
                {
                    sprite.alpha = value;
                }
            }, 1, 0, 0.5f).setOnComplete(() =>
            {
                sprite.spriteName = "UI_1086";
                LeanTween.value(sprite.gameObject, (value) =>
                {
                    if (sprite.gameObject != null)
                    {
                        sprite.alpha = value;
                    }
                }, 0, 1, 0.5f).setOnComplete(SliderUpdate);
            });
		}
		else
		{
			SliderUpdate();
		}
	}

	void SliderUpdate()
	{
		if (mPrevPhase >= 0)
		{
			float value = 0;
			float halfWidth = mStateIconMap[0].width / 2f;
			float widthPer = halfWidth / mSlider.backgroundWidget.width;

			value = (float)mPrevPhase / mMaxPhase + widthPer - 0.03f;
			value = Mathf.Min(value, 1.0f);
		
			//게이지 진행 상태가 1.0을 넘어서면 보정을 해주어야 하나 아이콘의 크기를 고려 하지 않으면
			//백그라운드를 넘어서 올바르지 않게 잘릴수 있으니 Min 처리후 계산하자.
			float endValue = (float)mCurrentPhase / mMaxPhase;

			Transform tr = mSlider.thumb;
			// The ball effect follows the thumb during the fill and is destroyed before the
			// current icon updates.
			GameObject thumbEffect = TSingleton<CSEffectManager>.Instance.PlayUIEffect ("eff_ui_continuously_ball_001", tr);
            LeanTween.value(mSlider.gameObject, (v) =>
            {
                if (mSlider.gameObject != null)
                {
                    mSlider.value = v;
                }
            }, value, endValue, 1.0f).setOnComplete(() =>
            {
				GameObject.Destroy(thumbEffect);

				CurrentStateUpdate();
            });
		}
		else
		{
			CurrentStateUpdate();
		}
	}

	void CurrentStateUpdate()
	{
		UISprite sprite = mStateIconMap [mCurrentPhase];
		sprite.spriteName = "UI_1282";
		sprite.alpha = 1;
        // Creates the effect only when the previous-phase step did not; otherwise the existing
        // effect is reparented and centred on the current icon.
        if (mPhaseEffect == null)
        {
            mPhaseEffect = TSingleton<CSEffectManager>.Instance.PlayUIEffect("eff_ui_iconcontinuously", sprite.transform,
                Vector3.zero, new Vector3(0.4f, 0.4f, 0.4f));
        }
        else
        {
            var t = mPhaseEffect.transform;
            t.parent = sprite.transform;
            t.localPosition = Vector3.zero;
        }

		// The current icon fades out over 0.5 seconds, switches to UI_1281, fades in over one
		// second, and then the phase effect is removed.
		LeanTween.value(sprite.gameObject, (value) =>
			{
				if (sprite.gameObject != null)
				{
					sprite.alpha = value;
				}
			}, 1, 0, 0.5f).setOnComplete(() =>
				{
					sprite.spriteName = "UI_1281";
					LeanTween.value(sprite.gameObject, (value) =>
						{
							if (sprite.gameObject != null)
							{
								sprite.alpha = value;
							}
						}, 0, 1, 1.0f).setOnComplete(PhaseEffectDelete);
				});
	}

    private void PhaseEffectDelete()
    {
        NGUITools.Destroy(mPhaseEffect);
    }

	void MoveUI()
	{
		Transform uiTr = GetUIGameObject ("g27_3_0_UI");
		// Scale and move run together over 0.5 seconds; only the move's completion triggers
		// FadeOut.
		LeanTween.scale (uiTr.gameObject, new Vector3 (0.5f, 0.5f, 0.5f), 0.5f);
        LeanTween.moveLocalY(uiTr.gameObject, 0, 0.5f).setOnComplete(FadeOut);
	}

	void FadeOut()
	{
	    const float time = 0.5f;

	    var slider = GetGameObject("g27_3_0_1_Slider").GetComponent<UISlider>();
        LeanTween.value(slider.gameObject, (value) =>
        {
            if (slider.gameObject != null)
            {
                slider.alpha = value;
            }
        }, 1, 0, time);

        var widget = GetGameObject("g27_3_0_0_Grid").GetComponent<UIWidget>();
        LeanTween.value(widget.gameObject, (value) =>
        {
            if (widget.gameObject != null)
            {
                widget.alpha = value;
            }
        }, 1, 0, time);

        // Waits as long as the fades last, then reports the start act finished with 0 and deletes
        // this UI.
        LeanTween.delayedCall(time, () =>
        {
            CSBattleController.Instance.BattleStartActEndedPacket(0);

            TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
        });
	}

	#region Other Logic
	#endregion
}

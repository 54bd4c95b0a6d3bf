/*
 * Plays the free-war victory banner. The background scales through four chained tweens while the
 * sprite text slides in from x=700 through three positions timed to match. After a short pause the
 * screen returns to the previous scene. Durations, targets and easings are public fields so they
 * can be tuned per instance.
 */
using UnityEngine;
using System.Collections.Generic;

// 4vs4 전장 승리
public class CSG6_8 : CSBattleEndedManager
{
	/// <summary>
	/// Each time/scale/ease group is one stage of the background chain; the default durations sum
	/// to 0.2+0.2+0.5+0.1 = 1.0s.
	/// </summary>
	public float scaleTime1 = 0.2f;
	public Vector3 scale1 = new Vector3(1, 2, 1);
	public LeanTweenType tweenType1 = LeanTweenType.easeInCirc;

	public float scaleTime2 = 0.2f;
	public Vector3 scale2 = Vector3.one;
	public LeanTweenType tweenType2 = LeanTweenType.easeInCirc;

	public float scaleTime3 = 0.5f;
	public Vector3 scale3 = Vector3.one;
	public LeanTweenType tweenType3 = LeanTweenType.easeInCirc;

	public float scaleTime4 = 0.1f;
	public Vector3 scale4 = Vector3.one;
	public LeanTweenType tweenType4 = LeanTweenType.easeInCirc;

	/// <summary>
	/// The three x stops for the text slide; unless set on the instance they are 0.
	/// </summary>
	public  float	textPosX1;
	public  float	textPosX2;
	public  float	textPosX3;

	protected override void OnDestroy()
	{
		Release();
	}

	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g6_8_1_1_SpriteText", Onxxx_g6_8_1_1_SpriteText);
	}

	public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
	{
		// After the base handles the message, this UI is removed from the prefab manager's stack
		// by its object name.
		base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);

		TSingleton<UIPrefabManager>.Instance.RemoveUIStack(name);
	}

	string Onxxx_g6_8_1_1_SpriteText(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string result = string.Empty;
		result = "LOCALIZE_BattleResult_1029"; // FREE WAR VICTORY, 흰색폰트
		return result;
	}

	public override void OnOpenAct()
	{
		GameObject centerUI = GetGameObject("g6_8_1_CenterUI");
		GameObject bgObj = GetGameObject("g6_8_1_0_BG");
		GameObject textObj = GetGameObject("g6_8_1_1_SpriteText");

		// If any of the three objects is missing, nothing animates and the return to the previous
		// scene is never scheduled.
		if (bgObj == null) return;
		if (textObj == null) return;
		if (centerUI == null) return;

		Transform 	transText = textObj.transform;

		transText.localPosition = new Vector3(700.0f, 0.0f, 0.0f);

		LeanTween.scale(bgObj, scale1, scaleTime1).setEase(tweenType1).setOnComplete(
																				() =>
																				{
																					LeanTween.scale(bgObj, scale2, scaleTime2).setEase(tweenType2).setOnComplete(
																										() =>
																										{
																											LeanTween.scale(bgObj, scale3, scaleTime3).setEase(tweenType3).setOnComplete(
																												() =>
																												{
																													LeanTween.scale(bgObj, scale4, scaleTime4).setEase(tweenType4);
																												});
																										});
																				});


		// The first slide spans the first two scale stages, so with the defaults the text moves
		// for 0.4s, 0.5s and 0.1s and finishes with the background at 1.0s.
		float moveTime1 = scaleTime1 + scaleTime2;
		float moveTime2 = scaleTime3;
		float moveTime3 = scaleTime4;

		LeanTween.moveLocalX(textObj, textPosX1, moveTime1).setEase(tweenType2).setOnComplete(
			() =>
			{
				LeanTween.moveLocalX(textObj, textPosX2, moveTime2).setEase(tweenType3).setOnComplete(
					() =>
					{
						LeanTween.moveLocalX(textObj, textPosX3, moveTime3).setEase(tweenType4);
					});
			});


		// 연출 끝났으면 닫아버리기 전 대기시간이 필요하다.
		float closeTime = scaleTime1 + scaleTime2 + scaleTime3 + scaleTime4 + 0.2f;
		// With the defaults this fires at 1.0+0.2 = 1.2s, and OnCloseUI waits another second, so
		// the scene changes about 2.2s after opening.
		LeanTween.delayedCall(closeTime, () =>
		{
			OnCloseUI();
		});
	}

	void OnCloseUI()
	{
		// 연출 끝났으면 닫아버리기 전 대기시간이 필요하다.
		float closeTime = 1f;
		LeanTween.delayedCall(closeTime, () =>
		{
			// Goes back to whatever scene the scene manager recorded as previous.
			TSingleton<CSSceneManager>.Instance.ChangeScene(TSingleton<CSSceneManager>.Instance.ePrevScene);
		});
	}
}

/*
 * Plays the battle presentation. It builds skill particle effects from CSV skill data, tweens
 * commanders and their soldiers left and right, and switches their animations. Characters are
 * either 2D sprites or 3D models, chosen by GlobalVar.BattleCharacterOption. OnMsg is the message
 * entry point: move messages get timings from BattleViewForDesign.Instance's OnView* methods, then
 * schedule SKILLUSE_USE or SKILLUSE_USE_SECOND, which in turn schedule SKILLUSE_AttackAni_Complete
 * to report back to the battle controller. Each motion helper picks its targets from which side
 * the commander is on (IsLeftCommander) and converts authored X positions through ResoultionPosX.
 * The helpers sequence their steps with LeanTween.delayedCall offsets rather than callbacks.
 */
using System;
using System.Collections;
using UnityEngine;
using LanvoTra;

public class BattleView : MonoBehaviour
{
	/// <summary>
	/// GameObject of the audio source for the most recent melee move sound. PlayEffectSoundMelee
	/// replaces it, and the melee attack helpers or DeleteLastMoveEffectSound remove it, so only
	/// one move sound plays at a time.
	/// </summary>
	private GameObject lastMoveEffectSound;

	private Vector3 V3_CameraZoomOutCenterCenter = new Vector3(0f, 42f, -62f);
	private Vector3 v3_CameraRot = new Vector3(35f, 0f, 0f);
	/// <summary>
	/// The same 35-degree X tilt as v3_CameraRot, built once as a quaternion.
	/// </summary>
	private Quaternion V3_CameraRotation = Quaternion.Euler(new Vector3(35f, 0f, 0f));

	/// <summary>
	/// Three camera start points, zero vectors until Init_CameraForBattleStartPosition fills them.
	/// </summary>
	public Vector3[] StartCameraPosition = new Vector3[3];

	private Vector3 V3_CameraDefaultEuler_OnBattle = new Vector3(33f, 0f, 0f);
	private Vector3 V3_CameraZoomInCommanderEuler_OnBattle = new Vector3(21f, 0f, 0f);
	/// <summary>
	/// Added to the X targets that lie toward the right side of the authored layout. For example, a
	/// left attacker's first melee move target is 660 + 80 = 740 before resolution scaling.
	/// </summary>
	protected static float XIndent = 80f;
	/// <summary>
	/// Extra X offset for the camera when a left-side commander attacks, for example 760 + 30 =
	/// 790.
	/// </summary>
	public static float XTransformIndent = 30f;
	/// <summary>
	/// Camera X limit for left-side attackers; right-side attackers use the negated value, 4.5.
	/// </summary>
	public static float CameraXMaxPos = -4.5f;


	public static readonly Int32 eff_SelectNation = 514;
	public static readonly Int32 eff_ClearNation = 8;
	public static readonly Int32 eff_OpenNation = 513;
	public static readonly Int32 ui_eff_Battle_1 = 201;
	public static readonly Int32 ui_eff_Battle_2 = 202;
	public static readonly Int32 ui_eff_Battle_3 = 203;
	public static readonly Int32 ui_eff_Battle_4 = 204;
	public static readonly Int32 ui_eff_Battle_5 = 205;
	public static readonly Int32 ui_eff_Battle_6 = 206;
	public static readonly Int32 ui_eff_Battle_7 = 207;
	public static readonly Int32 ui_eff_AutoButton = 208;
	public static readonly Int32 ui_eff_SpeedButton = 208;
	protected static float YIndent = 22f;

	/// <summary>
	/// The critical-hit shake amplitude is this value times CriticalShakeMuti, that is 0.004 * 4 =
	/// 0.016, applied for 0.8 seconds.
	/// </summary>
	protected static float CameraShakePos = 0.004f;
	protected static float CriticalShakeMuti = 4f;
	/// <summary>
	/// Gates the extra camera shake that the hit helpers add when CurSkillSuccessType is 2.
	/// </summary>
	protected static bool IsShowCameraShakeOnCritical = true;
    /// <summary>
    /// Instantiates the effect prefab for one phase of a skill. The CSV column depends on Type:
    /// "damage" reads ASK_EFT_HIT, "launch" reads ASK_EFT_LAUNCH and "casting" reads
    /// ASK_EFT_CASTING; any other Type leaves the name empty. Right-side attackers get a mirrored
    /// variant. Returns null when the resource cannot be instantiated.
    /// </summary>
    public GameObject BSMakeEffect(long SkillID, long AttackerID, string Type)
    {
        var pathEffectSprite = string.Empty;
        var isReverse = false;

		if(Type == "damage")
		{
			pathEffectSprite = CSVDataParser.Instance.GetCSVData("Skill_Active", "ASK_EFT_HIT", SkillID);
		}
		else if(Type == "launch")
		{
			pathEffectSprite = CSVDataParser.Instance.GetCSVData("Skill_Active", "ASK_EFT_LAUNCH", SkillID);
		}
		else if(Type == "casting")
		{
			pathEffectSprite = CSVDataParser.Instance.GetCSVData("Skill_Active", "ASK_EFT_CASTING", SkillID);
		}

		// Right-side attackers use mirrored art. Most effects switch to an "_R" prefab, so "X"
		// becomes "X_R". Names containing "_V2" keep their prefab and are rotated at runtime
		// instead, and MoveDust_01 is left unchanged.
		if(CSBattleObjectMgr.Instance.m_Battledata.IsLeftCommander(AttackerID) == false)
		{
			isReverse = true;
			if(pathEffectSprite.Contains("MoveDust_01") == false)
			{
				if(pathEffectSprite.Contains("_V2") == false)
				{
					pathEffectSprite += "_R";
				}
			}
		}

		// The folder prefix is added only after the suffix checks. The full path also becomes the
		// object's name, which BSEffect later uses as the key for deletion.
		pathEffectSprite = "External/Effect/EFT_Battle/" + pathEffectSprite;
		GameObject objEft = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>(pathEffectSprite);

		if (null != objEft)
		{
			if(objEft != null)
			{
				if (pathEffectSprite.Contains("_V2") && isReverse)
				{
					// Sets an absolute Y angle of 180, not an added one, so the whole _V2 effect
					// faces the opposite way.
					Vector3 CRotation = objEft.transform.localEulerAngles;
					CRotation.y = 180;
					objEft.transform.localEulerAngles = CRotation;
					var comps = objEft.GetComponentsInChildren<ParticleSystem>();
					foreach (var c in comps)
					{
						var particleSystemRenderer = c.GetComponent<ParticleSystemRenderer>();
						if (particleSystemRenderer.renderMode == ParticleSystemRenderMode.Billboard)
						{
							// startRotation3D is in radians, so adding PI gives billboard
							// particles the same half turn the transform got.
							Vector3 vr = c.startRotation3D;
							vr.y += (float)Math.PI;
							c.startRotation3D = vr;
						}
					}
				}

				// Legacy particle pass. p is found from c's own object or its children. "Blood" is
				// matched on c's name and "TextureSource" on p's.
				Component[] comp = objEft.GetComponentsInChildren(typeof(ParticleRenderer));
				foreach (ParticleRenderer c in comp)
				{
					ParticleRenderer p = (ParticleRenderer)c.GetComponentInChildren(typeof(ParticleRenderer)) ;
					if(p != null)
					{
						if(c.name.Contains("Blood"))
						{
							ParticleAnimator particle = (ParticleAnimator)c.GetComponentInChildren(typeof(ParticleAnimator));
							if(particle != null)
							{
								// RGB is zeroed while alpha is kept, so blood particles render
								// black but still fade. The array is written back through the
								// property so the animator receives the change.
								Color[] each = particle.colorAnimation;

								for(int index = 0; index < each.Length; ++index)
								{
									each[index].r = 0f;
									each[index].g = 0f;
									each[index].b = 0f;
								}

								particle.colorAnimation = each;
							}
						}

						if(isReverse)
						{
							if(p.name == "TextureSource")
							{
								// Offset 1 with scale -1 maps u from 1 down to 0, flipping the
								// texture horizontally for right-side attackers.
								p.material.mainTextureOffset = new Vector2(1f, 0f);
								p.material.mainTextureScale = new Vector2(-1f, 1f);

							}
						}
					}
				}
				objEft.name = pathEffectSprite;
				// Registered under its full path; BSEffect's timed delete looks it up by that same
				// name.
				BattleViewForDesign.Instance.AddEffect(pathEffectSprite, objEft);

				// 효과음 Volume 체크
				CSSoundController.Instance.UpdateSoundVolume(objEft);
			}

			return objEft;
		}
		else
		{
			if (CSUtils.IsDebug())
				Debug.Log("이펙트 생성 실패  " + SkillID + "  " + pathEffectSprite);

		}

		return (GameObject)null;
	}

	/// <summary>
	/// Creates a skill effect, places it and schedules its removal after PlayTime seconds. If
	/// BSMakeEffect returns null, nothing else happens, and callers still run their animations.
	/// </summary>
	public void BSEffect(SkillUSE_TMSG lmsg, float PlayTime, string Type, CSBattleObjectMgr.PositionType EffectPos)
	{
		Int64 TargetCmdId = lmsg.RealTargetCMDID;
		GameObject objEft = null;

		objEft = BSMakeEffect(lmsg.SkillID, lmsg.AttackerCMDID, Type);

		if(objEft == null)
		{
			if (CSUtils.IsDebug())
				Debug.Log("이팩트 만들기 실패" + lmsg.SkillID.ToString() + " " + lmsg.AttackerCMDID.ToString());

			return;
		}

		// 시전 효과의 경우는 해당 병종의 왼손 위치에 표시되도록 변경
		if(lmsg.AttackerCMDID == TargetCmdId)
		{
			if(IsLeftCommander(lmsg.AttackerCMDID))
			{
				EffectPos = CSBattleObjectMgr.PositionType.Left_1;
			}
			else
			{
				EffectPos = CSBattleObjectMgr.PositionType.Right_4;
			}
		}

		// Damage effects use the damage anchor of the slot; launch and other types use the attack
		// anchor.
		if(Type == "damage")
		{
			objEft.transform.position = TSingleton<SpritePositionInfoMgr>.Instance.GetDamageEffectPos(EffectPos);
		}
		else
		{
			objEft.transform.position = TSingleton<SpritePositionInfoMgr>.Instance.GetAttackEffectPos(EffectPos);

		}

		// 원하는 시간 후 자동 삭제
		LeanTween.delayedCall(PlayTime, (Action)(() => {
			// Unity's overloaded null check also catches an effect destroyed before the delay
			// runs, so only effects that still exist are deleted by name.
			if(objEft != null) {
				GlobalFnHandler.Instance.Call("DeleteEffectInBattle", CSPlayer.Hash("EffectName", objEft.name));
			}


		}));
	}

	public void DeleteLastMoveEffectSound()
	{
		if(lastMoveEffectSound != null)
		{
			CSSoundController.Instance.DeleteAudioSource(lastMoveEffectSound);
		}
	}

	/// <summary>
	/// Starts the looping move sound for a melee approach. Any previous move sound is deleted
	/// first, even when no commander is found.
	/// </summary>
	void PlayEffectSoundMelee(Int64 cmd_id)
	{
		if(lastMoveEffectSound != null)
		{
			CSSoundController.Instance.DeleteAudioSource(lastMoveEffectSound);
		}

		string soundPath = string.Empty;

		// 병종에 따라 Sound가 다름
		Int64 varMOS_PIC_ID = 0;


		LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(cmd_id);
		if(commander != null)
		{
			// Commander variable 125 selects the sound. Each listed value or group has its own
			// path, and every other value falls to EFT_Attack_Mans. Values 45 and 46 are the same
			// ones IsMakingSoldiers treats specially.
			varMOS_PIC_ID = commander.GetVarValue(125);
			switch(varMOS_PIC_ID)
			{
				case 32:
					soundPath = "External/Sound/Battle/EFT_Attack_Tiger";
				break;

				case 60: case 61: case 62:
					soundPath = "External/Sound/Battle/EFT_Attack_Womans";
				break;

				case 15: case 16:
					soundPath = "External/Sound/Battle/EFT_Footstep_Horse_03";
				break;

				case 45: case 46:
					soundPath = "External/Sound/Battle/EFT_Footstep_Wagon_01";
					break;

				case 35: case 36:
					soundPath = "External/Sound/Battle/EFT_Footstep_Normal_02";
				break;

				case 51:
					soundPath = "External/Sound/Battle/EFT_Attack_Panda";
				break;

				case 101:
					soundPath = "External/Sound/Battle/EFT_Attack_Pigs";
				break;

				default:
					soundPath = "External/Sound/Battle/EFT_Attack_Mans";
				break;
			}

			AudioSource soundSource = CSSoundController.Instance.AddAudioSource(null, soundPath, true);
			if(soundSource != null)
			{
				// Only the latest source is remembered, so the next call or the melee attack
				// helpers can delete it.
				lastMoveEffectSound = soundSource.gameObject;
			}
		}
	}

    /// <summary>
    /// First melee approach. FinMoveTime = 1.5 + 0.3 = 1.8 seconds. A left attacker moves to 740
    /// with the camera at 790; a right attacker moves to 90 with the camera at 75.
    /// </summary>
    public void BSMeleeMove1st_Type1(Int64 Key, out float FinMoveTime)
    {
        float OrdMoveTime = 1.5f;
        float MoveDelay = 0.3f;
		FinMoveTime = OrdMoveTime + MoveDelay;

		float MovePos_1;
		Vector3 CameraPos;
		float CameraXMax;

		if (IsLeftCommander(Key))
		{
			MovePos_1 = 660f + XIndent;
			CameraPos = new Vector3(760f + XTransformIndent, -18f, -10f);
			CameraXMax = CameraXMaxPos;
		}
		else
		{
			MovePos_1 = 90f;
			CameraPos = new Vector3(75f, -18f, -10f);
			CameraXMax = -CameraXMaxPos;
		}
		MovePos_1 = MainScreenController.Instance.ResoultionPosX(MovePos_1);
		CameraPos = MainScreenController.Instance.ResoultionPos(CameraPos);
		CameraXMax = MainScreenController.Instance.ResoultionPosX(CameraXMax);

		// The commander tween and the camera tween use the same time, delay and easing so they
		// stay together. Move_01 starts at once, during the 0.3-second delay.
		CommanderMoveTo(Key, MovePos_1, OrdMoveTime, MoveDelay, LeanTweenType.easeInQuad);
		PlayAnimation(Key, "Move_01");
		TSingleton<CSCameraManager>.Instance.Move_BSMeleeMove1st_Type1(CameraPos, CameraXMax, OrdMoveTime, MoveDelay, LeanTweenType.easeInQuad);

		PlayEffectSoundMelee(Key);
	}

	/// <summary>
	/// Second, short approach. FinMoveTime = 0.3 + 0.3 = 0.6. A left attacker moves to 680 + 80 +
	/// 50 = 810, a right one to 90, linearly.
	/// </summary>
	public void BSMeleeMove2nd_Type1(Int64 Key, out float FinMoveTime)
    {
        float OrdMoveTime = 0.3f;
        float MoveDelay = 0.3f;
		FinMoveTime = OrdMoveTime + MoveDelay;

		float MovePos_1;

		if (IsLeftCommander(Key))
		{
			MovePos_1 = 680f + XIndent + 50f;
		}
		else
		{
			MovePos_1 = 90f;
		}
		MovePos_1 = MainScreenController.Instance.ResoultionPosX(MovePos_1);

		CommanderMoveTo(Key, MovePos_1, OrdMoveTime, MoveDelay, LeanTweenType.linear);
		PlayAnimation(Key, "Move_01");

		PlayEffectSoundMelee(Key);
	}

	/// <summary>
	/// Ranged attack opening. ASK_PROJECTILE of 1 selects the RangeAtk animations; any other value
	/// selects the TacticAtk ones.
	/// </summary>
	public void BSRangeMove1st_Type1(SkillUSE_TMSG lmsg, out float FinMoveTime)
	{
		CSBattleObjectMgr.PositionType EffectPos;
		string AniTypeCast;
		string AniTypeAct;
		Int64 isProjectile = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_PROJECTILE", (Int64)lmsg.SkillID);

		float OrdMoveTime = 1.5f;
		float MoveDelay = 0.3f;
		FinMoveTime = OrdMoveTime + MoveDelay;

		float CameraXMax = 0f;

		Vector3 CameraPos;
		if (IsLeftCommander(lmsg.AttackerCMDID))
		{
			EffectPos = CSBattleObjectMgr.PositionType.Left_1;
			CameraPos = new Vector3(760f + XTransformIndent, -18f, -10f);
			CameraXMax = CameraXMaxPos;
		}
		else
		{
			EffectPos = CSBattleObjectMgr.PositionType.Right_4;
			CameraPos = new Vector3(70f, -18f, -10f);
			CameraXMax = -CameraXMaxPos;
		}
		CameraPos = MainScreenController.Instance.ResoultionPos(CameraPos);
		CameraXMax = MainScreenController.Instance.ResoultionPosX(CameraXMax);

		if(isProjectile == 1)
		{
			AniTypeCast = "RangeAtkCast_01";
			AniTypeAct = "RangeAtkAct_01";
		}
		else
		{
			AniTypeCast = "TacticAtkCast_01";
			AniTypeAct = "TacticAtkAct_01";
		}

		PlayAnimation(lmsg.AttackerCMDID, AniTypeCast);
		// At 0.3 + 0.25 = 0.55 seconds the launch effect appears for 1.5 - 0.25 = 1.25 seconds,
		// ending at 1.8, and the act animation replaces the cast.
		LeanTween.delayedCall(MoveDelay + 0.25f, (Action)(() =>
		{
			BSEffect(lmsg, OrdMoveTime - 0.25f, "launch", EffectPos);
			PlayAnimation(lmsg.AttackerCMDID, AniTypeAct);
		}));
		// The camera tween spans the whole 1.8 seconds with no separate delay.
		TSingleton<CSCameraManager>.Instance.Move_BSRangeMove1st_Type1(CameraPos, CameraXMax, FinMoveTime);

		// Reports 1.8 + 0.25 = 2.05 seconds, 0.25 seconds past the end of the launch effect.
		FinMoveTime += 0.25f;
	}

	/// <summary>
	/// Plays nothing; it only reports a 0.6-second wait.
	/// </summary>
	public void BSRangeMove2nd_Type1(SkillUSE_TMSG lmsg, out float FinMoveTime)
	{
		float OrdMoveTime = 0f;
		float MoveDelay = 0.6f;
		FinMoveTime = OrdMoveTime + MoveDelay;
	}

	/// <summary>
	/// Support cast. The launch effect starts at once for 1.65 seconds, and TacticAtkAct_01 takes
	/// over at the same moment the effect ends. The reported time is 1.75.
	/// </summary>
	public void BSSuportMove1st_Type1(SkillUSE_TMSG lmsg, out float FinMoveTime)
	{
		CSBattleObjectMgr.PositionType EffectPos;

		float OrdMoveTime = 1.75f;
		float MoveDelay = 0f;
		FinMoveTime = OrdMoveTime + MoveDelay;

		if (IsLeftCommander(lmsg.AttackerCMDID))
		{
			EffectPos = CSBattleObjectMgr.PositionType.Left_1;
		}
		else
		{
			EffectPos = CSBattleObjectMgr.PositionType.Right_4;
		}

		PlayAnimation(lmsg.AttackerCMDID, "TacticAtkCast_01");
		BSEffect(lmsg, OrdMoveTime - 0.1f, "launch", EffectPos);
		LeanTween.delayedCall(OrdMoveTime - 0.1f, (Action)(() =>
		{
			PlayAnimation(lmsg.AttackerCMDID, "TacticAtkAct_01");
		}));
	}

	/// <summary>
	/// Reports 0.5 seconds and switches to TacticAtkAct_01 halfway through, at 0.25.
	/// </summary>
	public void BSSuportMove2nd_Type1(Int64 AttackerID, out float FinMoveTime)
	{
		float OrdMoveTime = 0f;
		float MoveDelay = 0.5f;
		FinMoveTime = OrdMoveTime + MoveDelay;

		LeanTween.delayedCall(MoveDelay - 0.25f, (Action)(() =>
		{
			PlayAnimation(AttackerID, "TacticAtkAct_01");
		}));
	}

	/// <summary>
	/// Basic melee strike. A left attacker lunges to 790 over 0.25 seconds, then nudges 5 further
	/// to 795 over 0.2. A right attacker goes 40 then 35, so the nudge always points toward the
	/// defender.
	/// </summary>
	public void BSMeleeAtk_Type1(Int64 AttackerID, float PlayTime)
	{
        // Ends the looping approach sound from PlayEffectSoundMelee before the strike.
        CSSoundController.Instance.DeleteAudioSource(lastMoveEffectSound);

        float MovePos_1;
		float MovePos_2;
        float DelayTime = PlayTime - 0.25f;

        if (IsLeftCommander(AttackerID))
        {
            MovePos_1 = 710f + XIndent;
            MovePos_2 = MovePos_1 + 5f;
        }
        else
        {
            MovePos_1 = 40f;
            MovePos_2 = MovePos_1 - 5f;
        }
		MovePos_1 = MainScreenController.Instance.ResoultionPosX(MovePos_1);
		MovePos_2 = MainScreenController.Instance.ResoultionPosX(MovePos_2);

        CommanderMoveTo(AttackerID, MovePos_1, 0.25f, 0f, LeanTweenType.easeOutQuad);
        PlayAnimation(AttackerID, "MeleeAtkCast_01");
		
        LeanTween.delayedCall(0.25f, (Action)(() =>
        {
            CommanderMoveTo(AttackerID, MovePos_2, 0.2f, 0f, LeanTweenType.easeOutQuad);
            PlayAnimation(AttackerID, "MeleeAtkAct_01");

        }));

        // The walk back starts 0.25 seconds before PlayTime ends. For example, PlayTime 1.0
        // returns at 0.75.
        BSMeleeAtk_Return(AttackerID, DelayTime);
    }

	// 기본 타입
	public void BSMeleeAtk_Type2(SkillUSE_TMSG lmsg, float PlayTime)
    {
    	CSSoundController.Instance.DeleteAudioSource(lastMoveEffectSound);

		float MovePos_2;
		float ReturnDelay = PlayTime - 0.25f;
		// The push distance grows with damage. Doubled here, a range of 11 puts a left attacker at
		// 765 + 80 + 22 = 867 and a right attacker at 40 - 22 = 18.
		long MoveXRange = BSEtcDamageRatioXMoveDistance(lmsg);

		if (IsLeftCommander(lmsg.AttackerCMDID))
		{
			MovePos_2 = 765f + XIndent + MoveXRange * 2;
		}
		else
		{
			MovePos_2 = 40L - MoveXRange * 2;
		}
		MovePos_2 = MainScreenController.Instance.ResoultionPosX(MovePos_2);

		CommanderMoveTo(lmsg.AttackerCMDID, MovePos_2, 1.25f, 0f, LeanTweenType.easeOutQuad);
		PlayAnimation(lmsg.AttackerCMDID, "SplashAtkInst_01");

		BSMeleeAtk_Return(lmsg.AttackerCMDID, ReturnDelay);
	}

	/// <summary>
	/// Charge through. The attacker runs past the defender to 1130 or -250 over 1.25 seconds. At
	/// PlayTime - 0.1 it snaps to 680 or 200 with a zero-time tween. It does not use
	/// BSMeleeAtk_Return, so no turn-around is played.
	/// </summary>
	public void BSMeleeAtk_Type3(SkillUSE_TMSG lmsg, float PlayTime)
    {
    	CSSoundController.Instance.DeleteAudioSource(lastMoveEffectSound);

		float MovePos_2;
		float MovePos_Return;

		if (IsLeftCommander(lmsg.AttackerCMDID))
		{
			MovePos_2 = 1050f + XIndent;
			MovePos_Return = 600f + XIndent;
		}
		else
		{
			MovePos_2 = -250f;
			MovePos_Return = 200f;
		}
		// Both MovePos_2 and MovePos_Return are passed through ResoultionPosX.
		MovePos_2 = MainScreenController.Instance.ResoultionPosX(MovePos_2);
		MovePos_Return = MainScreenController.Instance.ResoultionPosX(MovePos_Return);

		CommanderMoveTo(lmsg.AttackerCMDID, MovePos_2, 1.25f, 0f, LeanTweenType.easeOutQuad);
		PlayAnimation(lmsg.AttackerCMDID, "SplashAtkInst_01");

		LeanTween.delayedCall(PlayTime - 0.1f, (Action)(() =>
		{
			CommanderMoveTo(lmsg.AttackerCMDID, MovePos_Return, 0f, 0f, LeanTweenType.linear);
		}));
	}

	/// <summary>
	/// Walks the attacker back to its slot, 580 on the left or 300 on the right, over 0.25 seconds
	/// after ReturnDelay.
	/// </summary>
	public void BSMeleeAtk_Return(Int64 AttackerID, float ReturnDelay)
	{
		float MovePos_Return = IsLeftCommander(AttackerID) ? 500f + XIndent : 300f;
		int Euler_y_0 = 180;
		int Euler_y_1 = 0;
		MovePos_Return = MainScreenController.Instance.ResoultionPosX(MovePos_Return);

		CommanderMoveTo(AttackerID, MovePos_Return, 0.25f, ReturnDelay, LeanTweenType.linear);

		LeanTween.delayedCall(ReturnDelay, (Action)(() =>
		{
			PlayAnimation(AttackerID, "Move_01");
		}));
		// Instant yaw of 180 at ReturnDelay, then instant 0 at ReturnDelay + 0.2. These values are
		// the same for both sides, so the commander ends at yaw 0 either way.
		CommanderRotateTo(AttackerID, iTween.Hash("y", Euler_y_0, "delay", ReturnDelay, "time", 0f));
		CommanderRotateTo(AttackerID, iTween.Hash("y", Euler_y_1, "delay", ReturnDelay + 0.2f, "time", 0f));
	}

	/// <summary>
	/// Dodge reaction. After 0.2 seconds the commander for TargetCMDID slides outward, to 0 on the
	/// left or 880 on the right, over MoveTime. Stats, the Avoid_01 animation and the icon shake
	/// (mode 2) then apply to RealTargetCMDID.
	/// </summary>
	public void BSAvoid(SkillUSE_TMSG lmsg, float MoveTime)
	{
		if(CSUtils.IsDebug())
		{
			Debug.Log("BSAvoid");
		}

        float MovePos_1;

        if (IsLeftCommander(lmsg.TargetCMDID))
        {
            MovePos_1 = 0f;
        }
        else
        {
            MovePos_1 = 800f + XIndent;
        }
		MovePos_1 = MainScreenController.Instance.ResoultionPosX(MovePos_1);

        LeanTween.delayedCall(0.2f, (Action)(() =>
        {
            CommanderMoveTo(lmsg.TargetCMDID, MovePos_1, MoveTime, 0f, LeanTweenType.easeOutQuad);
            PlayAnimation(lmsg.RealTargetCMDID, "Avoid_01");
            Show_UpdateASPE_HP_Etc(lmsg);
            CSBattleUIUpdator.Instance.ShakeBattleIcon(lmsg.RealTargetCMDID, 1f, 2);
        }));

	}

	/// <summary>
	/// Melee hit reaction. The timeline is: reaction and stats at 0.2, effect and icon shake at
	/// 0.25, knockback over 0.5 seconds from 0.3. The knockback goes to 20 - range on the left or
	/// 860 + range on the right.
	/// </summary>
	public void BSMeleeHit_Type1(SkillUSE_TMSG lmsg, float PlayTime)
	{
		CSBattleObjectMgr.PositionType EffectPos;
        float MovePos_1;
        long MoveXRange = BSEtcDamageRatioXMoveDistance(lmsg);

        // The guard state is read now, before the delays, so the reaction uses the value current
        // when the hit was scheduled.
        long m_guardState = CSBattleObjectMgr.Instance.CurGuardState;

        if (IsLeftCommander(lmsg.RealTargetCMDID))
        {
            MovePos_1 = 20 - MoveXRange;
            EffectPos = CSBattleObjectMgr.PositionType.Left_1;
        }
        else
        {
            MovePos_1 = 780f + XIndent + MoveXRange;
            EffectPos = CSBattleObjectMgr.PositionType.Right_4;
        }
		MovePos_1 = MainScreenController.Instance.ResoultionPosX(MovePos_1);

        LeanTween.delayedCall(0.25f, (Action)(() =>
        {
            BSEffect(lmsg, 1f, "damage", EffectPos);
            CSBattleUIUpdator.Instance.ShakeBattleIcon(lmsg.RealTargetCMDID, 1f, 1);
        }));
        LeanTween.delayedCall(0.30f, (Action)(() =>
        {
            CommanderMoveTo(lmsg.RealTargetCMDID, MovePos_1, 0.5f, 0f, LeanTweenType.easeOutQuad);
		}));

        if (IsGuardStateValue(m_guardState))
        {
            LeanTween.delayedCall(0.2f, (Action)(() =>
            {
                PlayAnimation(lmsg.RealTargetCMDID, "Guard_01");
                Show_UpdateASPE_HP_Etc(lmsg);
            }));
        }
        else
        {
            LeanTween.delayedCall(0.2f, (Action)(() =>
            {
                PlayAnimation(lmsg.RealTargetCMDID, "Damage_01");
                Show_UpdateASPE_HP_Etc(lmsg);
            }));
		}

		// Type 1 (normal) adds nothing. Type 2 (critical) adds a camera shake at 0.3 seconds when
		// enabled.
		if(CSBattleObjectMgr.Instance.CurSkillSuccessType == 1) // 일반 공격시
		{
		}
		else if(CSBattleObjectMgr.Instance.CurSkillSuccessType == 2) // 치명적인 공격의 경우
		{
			if(IsShowCameraShakeOnCritical)
			{
				LeanTween.delayedCall(0.3f, (Action)(() => 
				{
					TSingleton<CSCameraManager>.Instance.ShakeCameraY(CameraShakePos * CriticalShakeMuti, 0.8f, 0f, LeanTweenType.easeOutQuad);
				}));
			}
		}

	}

	/// <summary>
	/// True only for guard states 3 through 6; every other value plays Damage_01.
	/// </summary>
	bool IsGuardStateValue(Int64 a_guardState)
	{
		if(a_guardState == 3 || a_guardState == 4 || a_guardState == 5 || a_guardState == 6)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Heavier melee hit. The knockback range is doubled and the timeline is faster: reaction at
	/// 0.05, effect at 0.1 for 1.15 seconds, linear knockback over 0.75 seconds from 0.15, and any
	/// critical shake at 0.15.
	/// </summary>
	public void BSMeleeHit_Type2(SkillUSE_TMSG lmsg, float PlayTime)
	{
		CSBattleObjectMgr.PositionType EffectPos;
		float MovePos_2;
		long MoveXRange = BSEtcDamageRatioXMoveDistance(lmsg);
		long m_guardState = CSBattleObjectMgr.Instance.CurGuardState;

		if (IsLeftCommander(lmsg.RealTargetCMDID))
		{
			MovePos_2 = 20 - MoveXRange * 2;
			EffectPos = CSBattleObjectMgr.PositionType.Left_1;
		}
		else
		{
			MovePos_2 = 780f + XIndent + MoveXRange * 2;
			EffectPos = CSBattleObjectMgr.PositionType.Right_4;
		}
		MovePos_2 = MainScreenController.Instance.ResoultionPosX(MovePos_2);

		LeanTween.delayedCall(0.1f, (Action)(() =>
		{
			BSEffect(lmsg, 1.15f, "damage", EffectPos);
			CSBattleUIUpdator.Instance.ShakeBattleIcon(lmsg.RealTargetCMDID, 1.15f, 1);
		}));
		LeanTween.delayedCall(0.15f, (Action)(() =>
		{
			CommanderMoveTo(lmsg.RealTargetCMDID, MovePos_2, 0.75f, 0f, LeanTweenType.linear);
		}));

		if (IsGuardStateValue(m_guardState))
        {
            LeanTween.delayedCall(0.05f, (Action)(() =>
            {
                PlayAnimation(lmsg.RealTargetCMDID, "Guard_01");
                Show_UpdateASPE_HP_Etc(lmsg);
            }));
        }
        else
        {
            LeanTween.delayedCall(0.05f, (Action)(() =>
            {
                PlayAnimation(lmsg.RealTargetCMDID, "Damage_01");
                Show_UpdateASPE_HP_Etc(lmsg);
            }));
		}

		if(CSBattleObjectMgr.Instance.CurSkillSuccessType == 1) // 일반 공격시
		{
		}
		else if(CSBattleObjectMgr.Instance.CurSkillSuccessType == 2) // 치명적인 공격의 경우
		{
			if(IsShowCameraShakeOnCritical)
			{
				LeanTween.delayedCall(0.15f, (Action)(() => 
				{
					TSingleton<CSCameraManager>.Instance.ShakeCameraY(CameraShakePos * CriticalShakeMuti, 0.8f, 0f, LeanTweenType.easeOutQuad);
				}));
			}
		}
	}

	/// <summary>
	/// Ranged hit. It reports 1.5 seconds. The damage effect starts at 0 for 1.25 seconds, the
	/// reaction and icon shake come at 0.2, and Stand_01 returns at 1.5 - 0.25 + 0.2 = 1.45.
	/// </summary>
	public void BSRangeHit_Type1(SkillUSE_TMSG lmsg, out float FinPlayTime)
	{
		CSBattleObjectMgr.PositionType EffectPos;

		float OrdPlayTime = 1.5f;
		float DelayTime = 0f;
		FinPlayTime = OrdPlayTime + DelayTime;

        long m_guardState = CSBattleObjectMgr.Instance.CurGuardState;

        if (IsLeftCommander(lmsg.RealTargetCMDID))
		{
			EffectPos = CSBattleObjectMgr.PositionType.Left_1;
		}
		else
		{
			EffectPos = CSBattleObjectMgr.PositionType.Right_4;
		}

		if (CSBattleObjectMgr.Instance.CurSkillSuccessType == 1) // 일반 공격시
		{
		}
		else if (CSBattleObjectMgr.Instance.CurSkillSuccessType == 2) // 치명적인 공격의 경우
		{
			if (IsShowCameraShakeOnCritical)
			{
				// The critical shake lands at 0.25, just after the 0.2-second reaction.
				LeanTween.delayedCall(DelayTime + 0.25f, (Action)(() =>
				{
					TSingleton<CSCameraManager>.Instance.ShakeCameraY(CameraShakePos * CriticalShakeMuti, 0.8f, 0f, LeanTweenType.easeOutQuad);
				}));
			}
		}

		LeanTween.delayedCall(DelayTime, (Action)(() =>  {
			BSEffect(lmsg, OrdPlayTime - 0.25f, "damage", EffectPos);
		}));

		float delayTime = 0.2f;

		if (IsGuardStateValue(m_guardState))
		{
			LeanTween.delayedCall(DelayTime + delayTime, (Action)(() =>
			{
				CSBattleUIUpdator.Instance.ShakeBattleIcon(lmsg.RealTargetCMDID, 1.15f, 1);
				PlayAnimation(lmsg.RealTargetCMDID, "Guard_01");
				Show_UpdateASPE_HP_Etc(lmsg);
			}));
		}
		else
		{
			LeanTween.delayedCall(DelayTime + delayTime, (Action)(() =>
			{
				CSBattleUIUpdator.Instance.ShakeBattleIcon(lmsg.RealTargetCMDID, 1.15f, 1);
				PlayAnimation(lmsg.RealTargetCMDID, "Damage_01");
				Show_UpdateASPE_HP_Etc(lmsg);
			}));
		}

		LeanTween.delayedCall(FinPlayTime - 0.25f + delayTime, (Action)(() =>
		{
			PlayAnimation(lmsg.RealTargetCMDID, "Stand_01");
		}));
	}

	/// <summary>
	/// Self-targeted effect. The cast plays first; at 0.5 seconds the effect and TacticAtkAct_01
	/// play and stats update; Stand_01 returns at 1.25. These timings are fixed.
	/// </summary>
	public void BSSelfHit_Type1(SkillUSE_TMSG lmsg, float PlayTime)
	{
		CSBattleObjectMgr.PositionType EffectPos;

		if(CSUtils.IsDebug())
		{
			Debug.Log("BSSelfHit_Type1");
		}

		if(IsLeftCommander(lmsg.AttackerCMDID))
		{
			EffectPos = CSBattleObjectMgr.PositionType.Left_1;
		}
		else
		{
			EffectPos = CSBattleObjectMgr.PositionType.Right_4;
		}

		PlayAnimation(lmsg.AttackerCMDID, "TacticAtkCast_01");
		LeanTween.delayedCall(0.5f, (Action)(() =>
		{
			BSEffect(lmsg, 1f, "damage", EffectPos);
			PlayAnimation(lmsg.AttackerCMDID, "TacticAtkAct_01");
			Show_UpdateASPE_HP_Etc(lmsg);
			CSBattleUIUpdator.Instance.ShakeBattleIcon(lmsg.RealTargetCMDID, 1.15f, 0);
		}));

		LeanTween.delayedCall(1.25f, (Action)(() =>
		{
			PlayAnimation(lmsg.AttackerCMDID, "Stand_01");
		}));
	}

	/// <summary>
	/// Same timeline as BSSelfHit_Type1, but the reaction at 0.5 is Guard_01 instead of the act
	/// animation.
	/// </summary>
	public void BSSelfHit_Type2(SkillUSE_TMSG lmsg, float PlayTime)
	{
		CSBattleObjectMgr.PositionType EffectPos;

		if (CSUtils.IsDebug())
		{
			Debug.Log("BSSelfHit_Type2");
		}

		if (IsLeftCommander(lmsg.AttackerCMDID))
		{
			EffectPos = CSBattleObjectMgr.PositionType.Left_1;
		}
		else
		{
			EffectPos = CSBattleObjectMgr.PositionType.Right_4;
		}

		PlayAnimation(lmsg.AttackerCMDID, "TacticAtkCast_01");
		LeanTween.delayedCall(0.5f, (Action)(() =>
		{
			BSEffect(lmsg, 1f, "damage", EffectPos);
			PlayAnimation(lmsg.AttackerCMDID, "Guard_01");
			Show_UpdateASPE_HP_Etc(lmsg);
			CSBattleUIUpdator.Instance.ShakeBattleIcon(lmsg.RealTargetCMDID, 1.15f, 0);
		}));

		LeanTween.delayedCall(1.25f, (Action)(() =>
		{
			PlayAnimation(lmsg.AttackerCMDID, "Stand_01");
		}));
	}

	/// <summary>
	/// Buff on the target. Stats update at once, and the effect is placed at the side's buffer slot
	/// (LeftBuf_2 or RightBuf_3) for 1 second. The commander UI is rebuilt at the main slot (Left_1
	/// or Right_4).
	/// </summary>
	public void BSSuportHit_Type1(SkillUSE_TMSG lmsg, float PlayTime)
	{
		if(CSUtils.IsDebug())
		{
			Debug.Log("BSSuportHit_Type1");
		}

		Show_UpdateASPE_HP_Etc(lmsg);

		CSBattleObjectMgr.PositionType bufferEffect;
		CSBattleObjectMgr.PositionType LeftOrRight;

		if(IsLeftCommander(lmsg.RealTargetCMDID))
		{
			bufferEffect = CSBattleObjectMgr.PositionType.LeftBuf_2;
			LeftOrRight = CSBattleObjectMgr.PositionType.Left_1;
		}
		else
		{
			bufferEffect = CSBattleObjectMgr.PositionType.RightBuf_3;
			LeftOrRight = CSBattleObjectMgr.PositionType.Right_4;
		}

		BSEffect(lmsg, 1f, "damage", bufferEffect);
		CSBattleUIUpdator.Instance.ShakeBattleIcon(lmsg.RealTargetCMDID, 1.15f, 0);
		CSBattleUIUpdator.Instance.MakeBattleCommanderUI(lmsg.RealTargetCMDID, LeftOrRight);
	}

	/// <summary>
	/// Retreat. After 0.25 seconds the attacker snaps to face outward and runs off-screen over 0.75
	/// seconds: yaw 180 to -200 on the left, yaw 0 to 1080 on the right.
	/// </summary>
	public void BSRetreat(SkillUSE_TMSG lmsg, float PlayTime)
	{
		Show_UpdateASPE_HP_Etc(lmsg);

		float MovePos_2;
		float MovRot;
		if (IsLeftCommander(lmsg.AttackerCMDID))
		{
			MovePos_2 = -200f;
			MovRot = 180f;
		}
		else
		{
			MovePos_2 = 1000f + XIndent;
			MovRot = 0;
		}
		MovePos_2 = MainScreenController.Instance.ResoultionPosX(MovePos_2);

		CommanderMoveTo(lmsg.AttackerCMDID, MovePos_2, 0.75f, 0.25f, LeanTweenType.easeInQuad);
		CommanderRotateTo(lmsg.AttackerCMDID, iTween.Hash("y", MovRot, "time", 0f, "delay", 0.25f));
		LeanTween.delayedCall(0.25f, (Action)(() =>
		{
			PlayAnimation(lmsg.AttackerCMDID, "Move_01");
		}));

		
	}

	/// <summary>
	/// Knockback distance from the share of max HP lost, as (int)(damage / maxHp * 40 + 1). For
	/// example, 500 damage on 2000 HP gives 0.25 * 40 + 1 = 11. Damage at or below 0 returns 0, and
	/// damage equal to max HP gives 41.
	/// </summary>
	public Int64 BSEtcDamageRatioXMoveDistance(SkillUSE_TMSG lmsg)
    {
		Int64 TargetMaxHp;
		LanvoTra.PlayerData.PlayerInfoManager pInfo = CSPlayer.Instance.GetPlayerInfo(0);
		// Max HP is player variable 124 of the message's TargetCMDID, read from player info 0.
		TargetMaxHp = pInfo.GetPlayerData(lmsg.TargetCMDID, 124);
		Int64 Damage = lmsg.Amount;
		if(Damage <= 0)
		{
			return 0;
		}
		float DamageRatio = (float)Damage / (float)TargetMaxHp;

		Int64 MoveDistance = (Int64)(DamageRatio * 40f + 1f);

		return MoveDistance;
	}



    public bool IsLeftCommander(Int64 cmd_id)
    {
        return CSBattleObjectMgr.Instance.m_Battledata.IsLeftCommander(cmd_id);
    }


	/// <summary>
	/// Switch is cast straight to PositionType, so it must hold a valid enum value.
	/// </summary>
	public void BSEffectRsv(float PlayTime, Int64 Switch, string Type, SkillUSE_TMSG lmsg)
	{
		BSEffect(lmsg, PlayTime, Type, (CSBattleObjectMgr.PositionType)Switch);
	}

	////////////////////////////////////////////////
	public void OnMsg(TMSG.TMSG_ID a_msgID, SkillUSE_TMSG lmsg)
	{
		float time = 0;
		float damageTime = 0;
		switch (a_msgID)
		{
			case TMSG.TMSG_ID.SKILLUSE_USE:
				// damageTime drives both the death check and the completion timing. OnViewAttacked
				// is called for its effects on the view.
				BattleViewForDesign.Instance.OnViewUseSkillDirect(lmsg, out damageTime);// 데미지 시간 구하기 
				float replyTime2;
				BattleViewForDesign.Instance.OnViewAttacked(lmsg, out replyTime2); // 공격하러 가는 시간 구하기 

				time = damageTime;
				CSBattleObjectMgr.Instance.CheckDead(lmsg.AttackerCMDID, lmsg.RealTargetCMDID, lmsg.SkillID, time);

				// Completion fires 0.1 seconds before the damage time, for example at 2.9 with the
				// base default of 3.
				LeanTween.delayedCall((Single)(time - 0.1f), (Action)(() =>
				{
					OnMsg(TMSG.TMSG_ID.SKILLUSE_AttackAni_Complete, lmsg);
				}));
				break;

			case TMSG.TMSG_ID.SKILLUSE_USE_SECOND:
				BattleViewForDesign.Instance.OnViewReUseSkill(lmsg, out damageTime);// 데미지 시간 구하기 

				float replyTime3;
				BattleViewForDesign.Instance.OnViewAttacked(lmsg, out replyTime3); // 공격하러 가는 시간 구하기 

				time = damageTime;
				CSBattleObjectMgr.Instance.CheckDead(lmsg.AttackerCMDID, lmsg.RealTargetCMDID, lmsg.SkillID, time);

				LeanTween.delayedCall((Single)(time - 0.1f), (Action)(() =>
				{
					OnMsg(TMSG.TMSG_ID.SKILLUSE_AttackAni_Complete, lmsg);
				}));
				break;

			// Nothing happens here for SKILLUSE_DEAD.
			case TMSG.TMSG_ID.SKILLUSE_DEAD:
			break;

			// A new commander drops in from above or below. Only the UpDown enter type does
			// anything. The side's current commander sprite is reset, and the defence effect shows
			// 0.6 seconds later.
			case TMSG.TMSG_ID.SKILLUSE_OtherSpriteEnter:
			{
				Int64 atkCmdId = lmsg.TargetCMDID;
				Int64 realTargetCmdId = lmsg.RealTargetCMDID;

				if (lmsg.enterType == CSBattleObjectMgr.EnterBattleObjectType.UpDown)
				{
					CSBattleObjectMgr.PositionType positionType = CSBattleObjectMgr.PositionType.Left_1;
					// 왼쪽인가?
					if (CSBattleObjectMgr.Instance.IsLeftCommander(realTargetCmdId))
					{
						CSBattleObjectMgr.Instance.ResetSprite(CSBattleObjectMgr.Instance.LeftCommanderID);

						LeanTween.delayedCall(0.6f, (Action)(() =>
						{
							GlobalFnHandler.Instance.Call("ShowDefenceEffect", CSPlayer.Hash("IsLeft", 1));
						}));
					}
					else
					{
						CSBattleObjectMgr.Instance.ResetSprite(CSBattleObjectMgr.Instance.RightCommanderID);

						LeanTween.delayedCall(0.6f, (Action)(() =>
						{
							GlobalFnHandler.Instance.Call("ShowDefenceEffect", CSPlayer.Hash("IsLeft", 0));
						}));
						positionType = CSBattleObjectMgr.PositionType.Right_4;
					}

					// Clears the icon marks of TargetCMDID, then puts the targeting mark on the
					// entering RealTargetCMDID before its sprites and UI are built.
					CSBattleUIUpdator.Instance.DeleteAllBattleIconEffect(atkCmdId);
					// 방어 장수는 타격 대상 이펙트를 출력해준다
					CSBattleUIUpdator.Instance.AttatchEffectToBattleIcon(realTargetCmdId, CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_EnemyTargetting);

					CSBattleObjectMgr.Instance.MakeOtherSprites(realTargetCmdId, 0.0f, lmsg.enterType);
					CSBattleUIUpdator.Instance.MakeBattleCommanderUI(realTargetCmdId, positionType);
				}
			}
			break;

			case TMSG.TMSG_ID.SKILLUSE_AttackAni_Complete:
			{
				// 공격한 놈이 끝났다. 공격 준비 마크 지우자
				if (lmsg.IsLastAction == 1)
				{
					CSBattleUIUpdator.Instance.DeleteAllBattleIconEffect(lmsg.AttackerCMDID);
				}

				CSBattleUIUpdator.Instance.DeleteAllBattleIconEffect(lmsg.RealTargetCMDID);

				// Reports completion so the battle controller can move on to the next step.
				CSBattleObjectMgr.Instance.GetBattleController().SendRequestAniComplete(lmsg);
				break;
			}

			case TMSG.TMSG_ID.SKILLUSE_MoveFirst:
			{
				float moveTime;
				// 캐릭터 이동형 스킬은 이동 시간이 필요하다.
				BattleViewForDesign.Instance.OnViewStartMoveFirst(lmsg, out moveTime);

				// The skill starts only after the move time from OnViewStartMoveFirst, which is 0
				// by default.
				LeanTween.delayedCall(moveTime, (Action)(() =>
				{
					OnMsg(TMSG.TMSG_ID.SKILLUSE_USE, lmsg);
				}));

				// 위에서 내려오거나 아래서 올라오는 이벤트일 경우
				if (lmsg.enterType == CSBattleObjectMgr.EnterBattleObjectType.UpDown)
				{
					// A drop-in entry starts 0.8 seconds before the skill so the newcomer is in
					// place when it lands.
					LeanTween.delayedCall(moveTime - 0.8f, (Action)(() =>
					{
						OnMsg(TMSG.TMSG_ID.SKILLUSE_OtherSpriteEnter, lmsg);
					}));
				}
			}
			break;

			case TMSG.TMSG_ID.SKILLUSE_MoveSecond:
			{
				float moveTime;
				// 캐릭터 이동형 스킬은 이동 시간이 필요하다.
				BattleViewForDesign.Instance.OnViewStartMoveSecond(lmsg, out moveTime);

				LeanTween.delayedCall(moveTime, (Action)(() =>
				{
					OnMsg(TMSG.TMSG_ID.SKILLUSE_USE_SECOND, lmsg);
				}));

				if (lmsg.enterType == CSBattleObjectMgr.EnterBattleObjectType.UpDown)
				{
					// Unlike the first move, the drop-in is scheduled at the same moment as
					// USE_SECOND.
					LeanTween.delayedCall(moveTime, (Action)(() =>
					{
						OnMsg(TMSG.TMSG_ID.SKILLUSE_OtherSpriteEnter, lmsg);
					}));
				}
			}
			break;
		}
	}

	/// <summary>
	/// Applies HP and other stat changes now, then refreshes the state icon from the order info
	/// that update leaves.
	/// </summary>
	private void Show_UpdateASPE_HP_Etc(SkillUSE_TMSG a_lmsg)
	{
		CSBattleObjectMgr.Instance.UpdateASPEAndHP(0.0f, a_lmsg);
		Show_MOS_GRD_Act();
	}

	private void Show_MOS_GRD_Act()
	{
		Int64 CMDUID = CSBattleObjectMgr.Instance.m_ORDInfo.CMDUID;
		Int64 beforeValue = CSBattleObjectMgr.Instance.m_ORDInfo.beforeValue;
		Int64 afterValue = CSBattleObjectMgr.Instance.m_ORDInfo.afterValue;
		Int64 SKill = CSBattleObjectMgr.Instance.m_ORDInfo.SkilID;

		// A CMDUID of 0 or less means no state icon change to show.
		if (CMDUID > 0)
			CSBattleUIUpdator.Instance.UpdateBattleStateIcon(CMDUID, beforeValue, afterValue, SKill);
	}

	public void ZoomInTarget(BActionParameter a_param, float a_delay, float a_playTime, LeanTweenType easyType)
	{
	}

	public void ZoomOutCenterCenter(float a_delay, float a_playTime, LeanTweenType easeType)
	{
	}

	public void SetTopViewCameraType(eGameScene a_scene, bool a_Isorthographic, float a_ZoomMinValue, float a_ZoomMaxValue, float a_ActzoomValue = 80.0f)
	{
	}
	/// <summary>
	/// Moves the camera in a straight line with LeanTween; a null camera is ignored.
	/// </summary>
	public void CameraMoveTo(GameObject a_Camera, Vector3 a_TargetPOS, float a_time, float a_delay, LeanTweenType easeType)
	{
		if (a_Camera == null)
			return;

		LeanTween.move(a_Camera, a_TargetPOS, a_time).setDelay(a_delay).setEase(easeType);
	}

	public void CameraMoveTo(GameObject a_Camera, Vector3 a_P1, Vector3 a_P2, Vector3 a_P3, Vector3 a_P4, float a_time, float a_delay, LeanTweenType easeType)
	{
		if (a_Camera == null)
			return;

		// Hands the four points to LeanTween as a path over a_time, with the same delay and easing
		// rules as the straight move.
		LeanTween.move(a_Camera, new Vector3[] { new Vector3(a_P1.x, a_P1.y, a_P1.z),
										   new Vector3(a_P2.x, a_P2.y, a_P2.z),
										   new Vector3(a_P3.x, a_P3.y, a_P3.z),
										   new Vector3(a_P4.x, a_P4.y, a_P4.z) }, a_time).setDelay(a_delay).setEase(easeType);
	}

	/// <summary>
	/// Fills StartCameraPosition with left, right and centre points at the same height and depth.
	/// Call it before reading that array, otherwise the entries are zero vectors.
	/// </summary>
	public void Init_CameraForBattleStartPosition()
	{
		// 카메라 배틀 시작 지점의 상하지점
		StartCameraPosition[0] = new Vector3(-29.1f, 21.8f, -35f);
		StartCameraPosition[1] = new Vector3(29f, 21.8f, -35f);
		StartCameraPosition[2] = new Vector3(0.0f, 21.8f, -35f);
	}

	public void CameraMoveTo(GameObject a_Camera, Vector3 a_TargetPOS, float a_time, float a_delay, iTween.EaseType easeType)
	{
		if (a_Camera == null)
			return;

		// iTween variant; the target coordinates, ease, time and delay go in through its hash.
		iTween.MoveTo(a_Camera,
			iTween.Hash("x", a_TargetPOS.x, "y", a_TargetPOS.y, "z", a_TargetPOS.z,
					"easeType", easeType, "time", a_time, "delay", a_delay));
	}


	/// <summary>
	/// Index 0 names the commander object; indices 1 and up name its soldiers.
	/// </summary>
	protected string GetKeyName(Int64 index, long cmd_id)
	{
		return TSingleton<SpritePositionInfoMgr>.Instance.GetKeyName(index, cmd_id);
	}

	/// <summary>
	/// A Default entry is used, so the loaded sprites stay hidden until OnViewSpriteEnter_2D shows
	/// them.
	/// </summary>
	public void LoadBattleSrpiteAll(Int64 cmd_ID, bool isLeft)
	{
		// 나와 상대 장수
		if (isLeft == true)
			LoadBattleSrpite(cmd_ID, CSBattleObjectMgr.PositionType.Left_1, CSBattleObjectMgr.EnterBattleObjectType.Default);
		else
			LoadBattleSrpite(cmd_ID, CSBattleObjectMgr.PositionType.Right_4, CSBattleObjectMgr.EnterBattleObjectType.Default);
	}

	/// <summary>
	/// Builds or reuses the 2D commander sprite and its soldier children. A cmd_id of 0 or less is
	/// only logged; loading still goes ahead.
	/// </summary>
	public void LoadBattleSrpite(Int64 cmd_id, CSBattleObjectMgr.PositionType positionType, CSBattleObjectMgr.EnterBattleObjectType enterType)
	{
		if(cmd_id <= 0)
		{
			if(CSUtils.IsDebug())
			{
				Debug.Log("LoadBattleSrpite " + cmd_id.ToString() + " " + positionType);
			}
		}


		SpritePositionInfoMgr.SpritePositionInfo spritePositionInfo = TSingleton<SpritePositionInfoMgr>.Instance.GetSpritePositionInfo(0, positionType);

		string cmd       = CSVDataParser.Instance.GetCSVData("Commander", "CMD_SPR", cmd_id);
		// CMD_M_1 and CMD_F_1 are swapped for their _2 sprites before the path is built.
		if(cmd == "CMD_M_1")
		{
			cmd = "CMD_M_2";
		}
		else if(cmd == "CMD_F_1")
		{
			cmd = "CMD_F_2";
		}

		string szCommander = "External/SpriteCharacter/2DCharacter/" + cmd;

		string keyName = GetKeyName(0, cmd_id);

		CSObjectSprite sprite = (CSObjectSprite)CSCharacterObjectInfoManager.Instance.FindObjectInfo(keyName);

		// A sprite already registered under the key is reused, so repeated loads do not duplicate
		// the commander.
		if(sprite == null)
		{
			// 장수 생성
			sprite = CSCharacterObjectInfoManager.Instance.AddSpriteObject(szCommander, keyName, spritePositionInfo.M_scale);
			CSCharacterObjectInfoManager.Instance.AddBattleCmdSprite(keyName);
		}

		if(sprite == null)
			return;

		sprite.Init(cmd_id, keyName, positionType, CSBattleObjectMgr.Instance.GetDirection(positionType));
		// Dead-effect keys: "cmd_Left_00" for Left_1 and "cmd_Right_00" for every other slot.
		if(positionType == CSBattleObjectMgr.PositionType.Left_1)
		{
			sprite.DeadEffectKeyName = "cmd_Left_00";
		}
		else
		{
			sprite.DeadEffectKeyName = "cmd_Right_00";
		}

		Int64 LodCurValue;
		Int64 MosCurValue;

		// Player variable 40123 goes to IsMakingSoldiers, and variable 125 picks the Mos sprite
		// row.
		LodCurValue = GetPlayerData(cmd_id, 40123);
		MosCurValue = GetPlayerData(cmd_id, 125);

		string szMosSprite = "External/SpriteCharacter/2DCharacter/" + CSVDataParser.Instance.GetCSVData("Mos", "MOS_SPR", MosCurValue);
		PackedSprite sp = sprite.Sprite;
		float invertScaleX = 1f / sp.DefaultScaleX;
		float invertScaleY = 1f / sp.DefaultScaleY;

		sprite.ChildSoldiers = 0;
		// Soldier indices run from 1 to MOSBattleObjectCount - 1. Index 0 is the commander itself.
		for (int i = 1; i <= SpritePositionInfoMgr.MOSBattleObjectCount - 1; i++)
		{
			// 병사 표시가 1-4까지 있으니까
			if (IsMakingSoldiers(LodCurValue, i, MosCurValue))
			{
				string soldierKeyName = GetKeyName(i, cmd_id);

				// 적의 병과은 오른쪽, 내 병과는 왼쪽
				spritePositionInfo = TSingleton<SpritePositionInfoMgr>.Instance.GetSpritePositionInfo(i, positionType);
				Vector3 MosPos = spritePositionInfo.MosPos;
				Transform child = sprite.gameObject.transform.Find(soldierKeyName);

				// Soldiers already present as named children are not recreated, but they are still
				// counted below.
				if (child == null)
				{
					CSObjectSprite spr = CSManagedSpriteMgr.Instance.MakeSpriteUsingMG(szMosSprite, CSManagedSpriteMgr.SpriteMGType.SpriteMG_BattleMos, soldierKeyName);
					if (spr != null)
					{
						PackedSprite test = spr.Sprite;
						if(test != null)
						{
							// The draw layer comes from the soldier's authored z, and the anchor
							// is bottom centre so the sprite stands on its position.
							test.SetDrawLayer((Int32)MosPos.z);
							test.Anchor = SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER;
						}
						spr.Init(cmd_id, GetKeyName(i, cmd_id), positionType,
									CSBattleObjectMgr.Instance.GetDirection(positionType));

						spr.gameObject.transform.parent = sprite.gameObject.transform;

						spr.gameObject.transform.localScale = new Vector3(test.DefaultScaleX * spritePositionInfo.M_scale * TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent(), test.DefaultScaleY * spritePositionInfo.M_scale * TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent(), 1f);

						spr.gameObject.transform.localScale = new Vector3(test.DefaultScaleX * spritePositionInfo.M_scale, test.DefaultScaleY * spritePositionInfo.M_scale, 1f);
						// Parenting can carry over the commander's rotation, so the child's world
						// rotation is reset.
						spr.gameObject.transform.rotation = Quaternion.identity; // 자식 스프라이트 각도 회전 보정
						if(positionType == CSBattleObjectMgr.PositionType.Left_1)
						{
							// Two-digit index keys, for example soldier 3 on the right gets
							// "mos_Right_03".
							spr.DeadEffectKeyName = "mos_Left_" + string.Format("{0:00}", i);
						}
						else
						{
							spr.DeadEffectKeyName = "mos_Right_" + string.Format("{0:00}", i);
						}


						// 모두 만들고, Hide
						if (enterType == CSBattleObjectMgr.EnterBattleObjectType.Default)
							spr.gameObject.SetActive(false);
					}
				}

				// Counts every index IsMakingSoldiers accepts, whether the child was made now,
				// existed before or failed to load.
				sprite.ChildSoldiers += 1;
			}
		}

		if (enterType == CSBattleObjectMgr.EnterBattleObjectType.Default)
			sprite.gameObject.SetActive(false);
	}

    /// <summary>
    /// Animations target the commander key only, through the 2D or 3D manager depending on the
    /// option.
    /// </summary>
    public void PlayAnimation(Int64 cmd_id, string aniName)
    {
        if (GlobalVar.BattleCharacterOption == 1)
            CSCharacterObjectInfoManager.Instance.PlayAnimation(GetKeyName(0, cmd_id), aniName);
        else
            TSingleton<CS3DCharacterMgr>.Instance.PlayAnimation(GetKeyName(0, cmd_id), aniName, 0f, 0f, 1f);
    }

    public void OnViewSpriteEnter(Int64 cmd_id, CSBattleObjectMgr.PositionType positionType
                                 , CSBattleObjectMgr.EnterBattleObjectType enterType)
    {
        if (GlobalVar.BattleCharacterOption == 1)
            OnViewSpriteEnter_2D(cmd_id, positionType, enterType);
        else
            OnViewSpriteEnter_3D(cmd_id, positionType, enterType);
    }

    /// <summary>
    /// Loads the 3D commander from CMD_3DSPR and falls back to model T_10701. If both loads fail,
    /// it returns and nothing is shown.
    /// </summary>
    public void OnViewSpriteEnter_3D(Int64 cmd_id, CSBattleObjectMgr.PositionType positionType
                                 , CSBattleObjectMgr.EnterBattleObjectType enterType)
	{
        if (cmd_id < 0)
            if (CSUtils.IsDebug())
                Debug.Log("OnViewSpriteEnter " + cmd_id.ToString() + " " + positionType);

        string keyName = GetKeyName(0, cmd_id);
		string defaultCommanderModel = "T_10701";
		string defaultSoldierModel = "T_131";

		string commanderPath = "External/SpriteCharacter/SHime_2DCharacter/" + CSVDataParser.Instance.GetCSVData("Commander", "CMD_3DSPR", cmd_id);
		GameObject commanderObj = TSingleton<CS3DCharacterMgr>.Instance.Load3dCharacter(commanderPath, keyName);
		if (commanderObj == null)
		{
			commanderPath = "External/SpriteCharacter/SHime_2DCharacter/" + defaultCommanderModel;
			commanderObj = TSingleton<CS3DCharacterMgr>.Instance.Load3dCharacter(commanderPath, keyName);
		}

		if (commanderObj == null)
			return;

		TSingleton<CS3DCharacterMgr>.Instance.Add3dCharacter(keyName, commanderObj);

		// Left slots face the default direction; every other slot is turned 180 degrees on Y.
		if (positionType == CSBattleObjectMgr.PositionType.Left_1 || positionType == CSBattleObjectMgr.PositionType.LeftBuf_2)
			commanderObj.transform.rotation = Quaternion.identity;
		else
			commanderObj.transform.rotation = Quaternion.Euler(0f, 180f, 0f);

		float scale = TSingleton<SpritePositionInfoMgr>.Instance.ScaleFor3DHimeCharacter;
		commanderObj.transform.localScale = new Vector3(scale, scale, scale);

		SpritePositionInfoMgr.SpritePositionInfo SpritePositionInfo = TSingleton<SpritePositionInfoMgr>.Instance.GetSpritePositionInfo(0, positionType);
		commanderObj.SetActive(true);

		Int64 LodCurValue;
		Int64 MosCurValue;

		LodCurValue = GetPlayerData(cmd_id, 40123);
		MosCurValue = GetPlayerData(cmd_id, 125);

		string soldierPath = "External/SpriteCharacter/SHime_2DCharacter/" + CSVDataParser.Instance.GetCSVData("Mos", "MOS_3DSPR", MosCurValue);

		for (int i = 1; i <= SpritePositionInfoMgr.MOSBattleObjectCount - 1; i++)
		{
			if (IsMakingSoldiers(LodCurValue, i, MosCurValue))
			{
				SpritePositionInfoMgr.SpritePositionInfo soldierPositionInfo = TSingleton<SpritePositionInfoMgr>.Instance.GetSpritePositionInfo(i, positionType);
				string soldierKeyName = GetKeyName(i, cmd_id);

				// After a soldier falls back to T_131, soldierPath keeps the fallback for the
				// remaining indices. If the fallback also fails, the method returns at once,
				// skipping Stand_01 and the entry tween.
				GameObject soldierObj = TSingleton<CS3DCharacterMgr>.Instance.Load3dCharacter(soldierPath, soldierKeyName);
				if (soldierObj == null)
				{
					soldierPath = "External/SpriteCharacter/SHime_2DCharacter/" + defaultSoldierModel;
					soldierObj = TSingleton<CS3DCharacterMgr>.Instance.Load3dCharacter(soldierPath, soldierKeyName);
				}

				if (soldierObj == null)
					return;

				soldierObj.transform.parent = commanderObj.transform;

				if (positionType == CSBattleObjectMgr.PositionType.Left_1 || positionType == CSBattleObjectMgr.PositionType.LeftBuf_2)
					soldierObj.transform.rotation = Quaternion.identity;
				else
					soldierObj.transform.rotation = Quaternion.Euler(0f, 180f, 0f);

				// The soldier's x and y scale come from its slot, and z stays 1.
				soldierObj.transform.localScale = new Vector3(soldierPositionInfo.M_scale, soldierPositionInfo.M_scale, 1f);
				soldierObj.transform.localPosition = soldierPositionInfo.MosPos;
				soldierObj.SetActive(true);
			}
		}

		PlayAnimation(cmd_id, "Stand_01");

		// Default slides in from GetStartXPos at the same height, UpDown drops in from
		// GetStartYPos, and any other enter type leaves the commander hidden. Both moves use
		// easeOutExpo over BattleObjectEnterTime.
		if (enterType == CSBattleObjectMgr.EnterBattleObjectType.Default)
		{
			Vector3 startPos = new Vector3(TSingleton<SpritePositionInfoMgr>.Instance.GetStartXPos(positionType, 0), SpritePositionInfo.MosPos.y, SpritePositionInfo.MosPos.z);
			Vector3 targetPos = MainScreenController.Instance.ResoultionPos(SpritePositionInfo.MosPos);
			commanderObj.transform.position = new Vector3(startPos.x, commanderObj.transform.position.y, commanderObj.transform.position.z);
			LeanTween.move(commanderObj, targetPos, CSBattleObjectMgr.BattleObjectEnterTime).setEase(LeanTweenType.easeOutExpo);
		}
		else if (enterType == CSBattleObjectMgr.EnterBattleObjectType.UpDown)
		{
			Vector3 startPos = new Vector3(SpritePositionInfo.MosPos.x, TSingleton<SpritePositionInfoMgr>.Instance.GetStartYPos(positionType), SpritePositionInfo.MosPos.z);
			Vector3 targetPos = MainScreenController.Instance.ResoultionPos(SpritePositionInfo.MosPos);
			commanderObj.transform.position = new Vector3(commanderObj.transform.position.x, startPos.y, commanderObj.transform.position.z);
			LeanTween.move(commanderObj, targetPos, CSBattleObjectMgr.BattleObjectEnterTime).setEase(LeanTweenType.easeOutExpo);

			if (CSUtils.IsDebug())
				Debug.Log("SpriteEnter UpDown " + cmd_id);
		}
		else
		{
			commanderObj.SetActive(false);
		}
	}

    /// <summary>
    /// Shows a commander sprite built earlier by LoadBattleSrpite and returns if none exists. All
    /// children are activated first, then the commander and its soldiers are re-initialised for the
    /// slot.
    /// </summary>
    public void OnViewSpriteEnter_2D(Int64 cmd_id, CSBattleObjectMgr.PositionType positionType
                                 , CSBattleObjectMgr.EnterBattleObjectType enterType)
	{
        if (cmd_id < 0)
            if (CSUtils.IsDebug())
                Debug.Log("OnViewSpriteEnter " + cmd_id.ToString() + " " + positionType);

        string keyName = GetKeyName(0, cmd_id);

		GameObject t = CSCharacterObjectInfoManager.Instance.FindSpriteObject(keyName);

		if (t == null)
			return;

        t.transform.rotation = Quaternion.identity;

		SpritePositionInfoMgr.SpritePositionInfo SpritePositionInfo = TSingleton<SpritePositionInfoMgr>.Instance.GetSpritePositionInfo(0, positionType);
        t.SetActive(true);

		for (int i = 0, max = t.transform.childCount; i < max; i++)
		{
			Transform child = t.transform.GetChild(i);
			child.gameObject.SetActive(true);
		}

		PlayAnimation(cmd_id, "Stand_01");
		CSObjectSprite sprite = (CSObjectSprite)t.GetComponent(typeof(CSObjectSprite));
        SGDirection sgDir = CSBattleObjectMgr.Instance.GetDirection(positionType);
        sprite.Init(cmd_id, keyName, positionType, sgDir);

        // Children face by team side, SGSD_LEFT or SGSD_RIGHT, independent of the per-slot
        // direction from GetDirection.
        SGDirection sgChildObjDir = CSBattleObjectMgr.Instance.IsLeftTeamPosition(positionType)
                                    ? SGDirection.SGSD_LEFT : SGDirection.SGSD_RIGHT;
        sprite.SetDirect(sgChildObjDir);

		PackedSprite pack = sprite.Sprite;

		float invertScaleX = 1f / pack.DefaultScaleX;

		Int64 LodCurValue;
		Int64 MosCurValue;

		LodCurValue = GetPlayerData(cmd_id, 40123);
		MosCurValue = GetPlayerData(cmd_id, 125);

		sprite.ChildSoldiers = 0;
		for (int i = 1; i <= SpritePositionInfoMgr.MOSBattleObjectCount-1; i++)
		{
			// 병사 표시가 1-4까지 있으니까
			if (IsMakingSoldiers(LodCurValue, i, MosCurValue))
			{
				string soldierKeyName = GetKeyName(i, cmd_id);

				// 좌우에 따른 병과 위치 고침
				SpritePositionInfoMgr.SpritePositionInfo soldierPositionInfo = TSingleton<SpritePositionInfoMgr>.Instance.GetSpritePositionInfo(i, positionType);
                Vector3 MosPos = soldierPositionInfo.MosPos;
				Transform child = t.transform.Find(soldierKeyName);

				if (child != null)
				{
                    GameObject childObj = child.gameObject;

                    CSCharacterObjectInfo csChildObj = (CSObjectSprite)childObj.GetComponent(typeof(CSObjectSprite));
                    csChildObj.Init(cmd_id, soldierKeyName, positionType, CSBattleObjectMgr.Instance.GetDirection(positionType));

                    // Dividing by the parent's default X scale keeps soldier offsets at their
                    // authored world size. For example, DefaultScaleX 2 turns MosPos x 40 into a
                    // local 20, which is world 40.
                    childObj.transform.localPosition = MosPos * invertScaleX;

                    csChildObj.SetDirect(sgChildObjDir);
				}

				sprite.ChildSoldiers += 1;
			}
		}

		if (enterType == CSBattleObjectMgr.EnterBattleObjectType.Default)
		{
			Vector3 startPos = new Vector3(TSingleton<SpritePositionInfoMgr>.Instance.GetStartXPos(positionType, 0), SpritePositionInfo.MosPos.y, SpritePositionInfo.MosPos.z);
			Vector3 targetPos = MainScreenController.Instance.ResoultionPos(SpritePositionInfo.MosPos);
			t.transform.position = new Vector3(startPos.x, targetPos.y, targetPos.z);
			// The Default entry moves with LeanTween's default easing; only the UpDown entry sets
			// easeOutExpo here.
			LeanTween.move(t, targetPos, CSBattleObjectMgr.BattleObjectEnterTime);
		}
		else if (enterType == CSBattleObjectMgr.EnterBattleObjectType.UpDown)
		{
			Vector3 startPos = new Vector3(SpritePositionInfo.MosPos.x, TSingleton<SpritePositionInfoMgr>.Instance.GetStartYPos(positionType), SpritePositionInfo.MosPos.z);
			Vector3 targetPos = MainScreenController.Instance.ResoultionPos(SpritePositionInfo.MosPos);
			t.transform.position = new Vector3(t.transform.position.x, startPos.y, t.transform.position.z);
			LeanTween.move(t, targetPos, CSBattleObjectMgr.BattleObjectEnterTime).setEase(LeanTweenType.easeOutExpo);
		}
		else
        { 
			t.SetActive(false);
        }
        
	}

    /// <summary>
    /// 3D commanders are deleted, while 2D sprites are only deactivated and can be reused by key.
    /// </summary>
    public void OnDeleteSpriteObject(Int64 cmd_id)
	{
        if (GlobalVar.BattleCharacterOption == 1)
            OnDeleteSpriteObject_2D(cmd_id);
        else
            OnDeleteSpriteObject_3D(cmd_id);
	}

    public void OnDeleteSpriteObject_3D(Int64 cmd_id)
	{
        TSingleton<CS3DCharacterMgr>.Instance.Delete3dCharacter(GetKeyName(0, cmd_id));
	}

    public void OnDeleteSpriteObject_2D(Int64 cmd_id)
	{
        GameObject t = CSCharacterObjectInfoManager.Instance.FindSpriteObject(GetKeyName(0, cmd_id));
        if (t != null)
            t.SetActive(false);
	}

    /// <summary>
    /// For Mos values 45 and 46, only odd indices get a soldier: 1 and 3 of 1 to 4. Every other
    /// value gets a soldier at each index.
    /// </summary>
    private bool IsMakingSoldiers(Int64 cur_force, Int64 myindex, Int64 fin_cur_tmos)
    {
		if(fin_cur_tmos == 45 || fin_cur_tmos == 46)
		{
			if((myindex % 2== 1))
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		else
		{
			return true;
		}
    }

	/// <summary>
	/// Tweens only the world X of the commander object; soldiers follow as its children. A missing
	/// object is logged in debug builds and skipped.
	/// </summary>
	public void CommanderMoveTo(Int64 cmd_id, float a_xPos, float a_playTime, float a_delayTime, LeanTweenType a_easyType)
	{
		if (GlobalVar.BattleCharacterOption == 1)
		{
			var t = CSCharacterObjectInfoManager.Instance.FindSpriteObject(GetKeyName(0, cmd_id));
			if (t == null)
			{
				if (CSUtils.IsDebug())
				{
					Debug.Log(" 장수 이동 시켰는데 스프라이트가 없잖아~!~~" + cmd_id.ToString());
				}

				return;
			}

			LeanTween.moveX(t, a_xPos, a_playTime).setDelay(a_delayTime).setEase(a_easyType);
		}
		else
		{
			var t = TSingleton<CS3DCharacterMgr>.Instance.Get3dCharacter(GetKeyName(0, cmd_id));
			if (t == null)
			{
				if (CSUtils.IsDebug())
				{
					Debug.Log(" 장수 이동 시켰는데 스프라이트가 없잖아~!~~" + cmd_id.ToString());
				}

				return;
			}

			LeanTween.moveX(t, a_xPos, a_playTime).setDelay(a_delayTime).setEase(a_easyType);
		}
	}

	/// <summary>
	/// Hands the iTween hash, with its y, time and delay, straight to iTween; a missing object is
	/// skipped silently.
	/// </summary>
	public void CommanderRotateTo(Int64 cmd_id, Hashtable args)
	{
		if (GlobalVar.BattleCharacterOption == 1)
		{
			var t = CSCharacterObjectInfoManager.Instance.FindSpriteObject(GetKeyName(0, cmd_id));
			if (t != null)
				iTween.RotateTo(t, args);
		}
		else
		{
			var t = TSingleton<CS3DCharacterMgr>.Instance.Get3dCharacter(GetKeyName(0, cmd_id));
			if (t != null)
				iTween.RotateTo(t, args);
		}
	}

	/// <summary>
	/// Base timings used by OnMsg: 3 seconds for attacks and direct use, 2 for re-use, 0 for both
	/// moves.
	/// </summary>
	public virtual void OnViewAttacked(SkillUSE_TMSG lmsg, out float time) { time = 3; }  // 공격하러 가는 시간

	public long GetPlayerData(Int64 key, Int64 VarName)
	{
		// Always reads from player info 0.
		LanvoTra.PlayerData.PlayerInfoManager pInfo = CSPlayer.Instance.GetPlayerInfo(0);
		return pInfo.GetPlayerData(key, VarName);
	}

	public virtual void OnViewUseSkillDirect(SkillUSE_TMSG lmsg, out float time) { time = 3; } // 스킬 사용하여 이펙트 발생 시간 , 데미지 시간

	/// <summary>
	/// Forwards to OnViewUseSkillDirect, so an override of that method also changes this one.
	/// </summary>
	public virtual void OnViewUseSkill(SkillUSE_TMSG lmsg, out float time) { OnViewUseSkillDirect(lmsg, out time); }

	public virtual void OnViewReUseSkill(SkillUSE_TMSG lmsg, out float time) { time = 2; }  // 리턴용  데미지 시간

	public virtual void OnViewStartMoveFirst(SkillUSE_TMSG lmsg, out float time) { time = 0.0f; } // 처음 움직이는 시간
	public virtual void OnViewStartMoveSecond(SkillUSE_TMSG lmsg, out float time) { time = 0.0f; } // 두번째 움직이는 시간

	public virtual void ProcessBattleCameraOnNewTurn(bool IsLeft, Int64 cmd_id) { }
}

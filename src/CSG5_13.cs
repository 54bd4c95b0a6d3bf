/*
 * Plays a cut-scene effect when a commander triggers tactic events. It shows the names of all the
 * triggered AE ids in a label that follows a marker inside the effect. The color of the effect
 * depends on which side owns the commander. InitData must run SetEffect before ActMoveTacticsName,
 * because the label movement needs the cut-scene object that SetEffect creates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 전술 이벤트 연출 
/// </summary>
public class CSG5_13 : MonoBehaviour
{
	private Transform	m_EffetTrans;
	private UILabel		m_Label;
	private long		m_OwnedUserAID;
	private long		m_CmdUID;
	private long		m_AE_ID;
	private bool		m_IsLeft;
	private List<long>	m_AEList = new List<long>();
	private GameObject	m_CutSceneEffect;

	public CSG5_13() { }

	public void OnDestroy()
	{
	}

	public void InitData(List<long> aeList, long cmdUID)
	{
		m_EffetTrans	= (UtilHelper.Find<Transform>	(this.transform, "g5_13_0_Effect"));
		m_Label			= (UtilHelper.Find<UILabel>		(this.transform, "g5_13_1_Label/g5_13_1_0_Label"));

		if(CSBattleObjectMgr.Instance.IsLeftCommander(cmdUID))
		{
			m_IsLeft = true;
			m_OwnedUserAID = CSBattleObjectMgr.Instance.GetLeftAID();
		}
		else
		{
			m_OwnedUserAID = CSBattleObjectMgr.Instance.GetRightAID();
		}
		
		m_AEList = aeList;
		m_CmdUID = cmdUID;
		
		SetEffect();
		ActMoveTacticsName();
	}

	void SetEffect()
	{
		string effectName = string.Empty;
		if(m_IsLeft)
		{
			effectName = "FX_CutSC_01_blue";
		}
		else
		{
			effectName = "FX_CutSC_01_red";
		}

		// The effect is created once and reused; on later calls, turning it off and on again
		// restarts it.
		if(m_CutSceneEffect == null)
		{
			GameObject cutSceneObj = TSingleton<CSEffectManager>.Instance.PlayUIEffect(effectName, m_EffetTrans);
			// The cut-scene effect is drawn at scale 55.
			cutSceneObj.transform.localScale = new Vector3(55,55,55);
			m_CutSceneEffect = cutSceneObj;
		}
		else
		{
			m_CutSceneEffect.SetActive(false);
			m_CutSceneEffect.SetActive(true);
		}
	}

	void SetTacticsName()
	{
		if(m_Label == null)
		{
			return;
		}

		// Names are joined with ", " and no separator follows the last one: ids for A, B and C
		// give "A, B, C". An empty list clears the label.
		string nameStr = string.Empty;
		for(int i=0; i<m_AEList.Count; i++)
		{
			long ae_id = m_AEList[i];
			nameStr += CSVDataParser.Instance.GetKoreanName("AE_Commander", "CAE_NAME", ae_id);

			if(i != m_AEList.Count-1)
			{
				nameStr += ", ";
			}
		}

		m_Label.text = nameStr;
	}
	
	void ActMoveTacticsName()
	{
		if(m_CutSceneEffect == null)
		{
			return;
		}
		
		if(m_Label == null)
		{
			return;
		}

		// The pivot is mirrored by side: the left commander's text grows rightward from its anchor
		// and the right commander's grows leftward.
		if(m_IsLeft)
		{
			m_Label.pivot = UIWidget.Pivot.Left;
		}
		else
		{
			m_Label.pivot = UIWidget.Pivot.Right;
		}

		m_Label.transform.localPosition = Vector3.zero;

		// Restarting the coroutine keeps the label from being moved by two coroutines at once.
		StopCoroutine("MoveTacticsName");
		StartCoroutine("MoveTacticsName");
	}

	IEnumerator MoveTacticsName()
	{
		// The label snaps to the "Man/LabelPos" marker inside the effect before its text is set.
		Transform tr = UtilHelper.Find<Transform>(m_CutSceneEffect.transform, "Man/LabelPos");
        m_Label.transform.position = tr.position;

		yield return new WaitForSeconds(0.1f);

		// The names are set only after a 0.1s delay, once the label is already placed on the
		// marker.
		SetTacticsName();

		WaitForSeconds wait = new WaitForSeconds(0.1f);
		float elapsedTime = 0.0f;
		// The label follows the marker every frame until about 2 seconds of frame time have
		// passed.
		while(elapsedTime < 2.0f)
		{
			m_Label.transform.position = tr.position;
			elapsedTime += Time.deltaTime;
			yield return null;
		}

		yield return null;
	}
}

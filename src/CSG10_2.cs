/*
 * Drives one nation button on a map. SetData places it at the Nation table's button coordinates,
 * finds its label, icon and line children, hooks up the click, and then sets the icon, name and
 * connecting line. The icon and line sprites depend on whether the nation is openable and whether
 * its last troop entry has been cleared. A click passes the nation ID to the g10_1 UI manager when
 * that UI is active.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSG10_2 : MonoBehaviour
{
	/// <summary>
	/// Nation template ID set by SetData. It must be positive for clicks and lines to do anything.
	/// </summary>
	private	long			m_ID;
	private	UILabel			m_Name;
	private	UISprite		m_Icon;
	private	UIButton		m_Button;
	private	Transform		m_LineGroupTrans;
	
	private	Transform		m_StarTrans;

	public void SetData(long a_ID)
	{
		m_ID = a_ID;
		
		// 위치
		float xpos = CSVDataParser.Instance.GetfloatData ("Nation", "NAT_BTN_XPOS", a_ID);
		float ypos = CSVDataParser.Instance.GetfloatData ("Nation", "NAT_BTN_YPOS", a_ID);
		transform.localPosition = new Vector3 (xpos, ypos, 0);

		// FindComponent
		m_Name			= UtilHelper.Find<UILabel> (transform, "g10_2_5_Name");
		m_Icon			= UtilHelper.Find<UISprite> (transform, "g10_2_1_Icon");
		// Icon and button are the same child, so clicks land on the icon.
		m_Button		= UtilHelper.Find<UIButton> (transform, "g10_2_1_Icon");
		m_LineGroupTrans= UtilHelper.Find<Transform> (transform, "g10_2_4_LineGroup");

		// Add EventDelegateFunc
		EventDelegate.Add (m_Button.onClick, OnClickChange);

		// Set Data
		SetImage (m_ID);
		SetName (m_ID);
		SetLine ();
	}

	void OnClickChange ()
	{
		TSingleton<CSSoundManager>.Instance.OnPlaySoundUI("10010");

		// The sound plays on every click. The nation update needs a positive ID and an active
		// g10_1 UI, whose manager is cast to CSG10_1.
		if ((m_Button != null) && (m_ID > 0) && (TSingleton<UIPrefabManager>.Instance.IsUIActivate ("g10_1")))
		{
			CSG10_1 p = (CSG10_1)TSingleton<UIPrefabManager>.Instance.GetUIManager ("g10_1");

			if (p != null)
			{
				p.UpdateNation (m_ID);
			}
		}
	}

	private	void SetImage (long a_NationTID)
	{
		if (a_NationTID > 0)
		{
			// Cancels any earlier pulse so that refreshing the icon does not stack tweens.
			LeanTween.cancel (m_Icon.gameObject);

			// SpriteName
			string spriteName = string.Empty;

			if (TSingleton<CSUtilManager>.Instance.IsOpenableNationTID(a_NationTID))
			{
				long lastTroops = TSingleton<CSUtilManager>.Instance.GetLastTroops(a_NationTID);
				
				// A positive TROOPS_NUM value for the nation's last troop entry counts as cleared.
				long isClear = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(lastTroops, (int)CSDefine.ePLYAER_DATA_KNAME.TROOPS_NUM);

				if (isClear > 0)
				{
					spriteName = "Scenario_1008";
				}
				else
				{
					spriteName = "Scenario_1009";

					if (m_Icon)
					{
						// An openable but uncleared nation pulses its icon up to scale 1.2 and
						// back, 0.4 s each way, with no end.
						LeanTween.scale(m_Icon.gameObject, new Vector3(1.2f, 1.2f, 1.2f), 0.4f).setLoopPingPong();
					}
				}
			}
			else
			{
				spriteName = "Scenario_1010";
			}

			TSingleton<CSUtilManager>.Instance.SetButtonState (m_Icon.gameObject, spriteName, true);

			if (m_Icon)
			{
				// Resizes the sprite to its native pixel size after the sprite change.
				m_Icon.MakePixelPerfect();
			}
		}
	}
	
	private	void SetName (long a_NationTID)
	{
		if (m_Name != null)
		{
			string temp = CSVDataParser.Instance.GetKoreanName ("Nation", "NAT_PARTS_STRING", a_NationTID);
			m_Name.text = temp;
		}
	}

	private	void SetLine ()
	{
		if (m_ID <= 0)
		{
			return;
		}

		if (m_LineGroupTrans == null)
		{
			return;
		}

		long curTID = m_ID;
		long newTID = 0;
		
		// Only the first next nation gets a line; an empty list leaves newTID at 0.
		List<long> nextList = TSingleton<CSUtilManager>.Instance.GetNextNationList (m_ID);
		
		if (nextList.Count > 0)
		{
			newTID = nextList[0];
		}
		
		long curRowIndex = CSVDataParser.Instance.GetCSVIntData ("Nation", "NAT_INDEX", curTID);
		long newRowIndex = CSVDataParser.Instance.GetCSVIntData ("Nation", "NAT_INDEX", newTID);
		
		// A line is drawn only when a next nation exists and has the same NAT_INDEX value as this
		// one. Otherwise the whole line group is hidden.
		if ((newTID > 0) && (curRowIndex == newRowIndex))
		{
			float xpos1 = CSVDataParser.Instance.GetfloatData ("Nation", "NAT_BTN_XPOS", curTID);
			float ypos1 = CSVDataParser.Instance.GetfloatData ("Nation", "NAT_BTN_YPOS", curTID);
			
			float xpos2 = CSVDataParser.Instance.GetfloatData ("Nation", "NAT_BTN_XPOS", newTID);
			float ypos2 = CSVDataParser.Instance.GetfloatData ("Nation", "NAT_BTN_YPOS", newTID);
			
			Vector3 startPos = new Vector3 (xpos1, ypos1, 0);
			Vector3 endPos = new Vector3 (xpos2, ypos2, 0);
			// A point 10 units to the right gives the +x reference direction for the angle.
			Vector3 temp = startPos + new Vector3(10.0f, 0, 0);
			
			float distance = Vector3.Distance (startPos, endPos);
			int length = Mathf.CeilToInt (distance);

			Vector3 vec1 = temp - startPos;
			Vector3 vec2 = endPos - startPos;
			
			vec1 = vec1.normalized;
			vec2 = vec2.normalized;
			
			float dot = Vector3.Dot (vec1, vec2);
			// Acos only gives 0 to 180 degrees, so the sign is set below from which end is lower.
			// Example: from (0,0) to (30,-40), the distance 50 sets a width of 50, the dot of 0.6
			// gives about 53.13 degrees, and because the end is lower the line rotates by about
			// -53.13.
			float d = Mathf.Acos (dot) * Mathf.Rad2Deg;
			
			if (ypos1 > ypos2)
			{
				d *= -1.0f;
			}
			
			m_LineGroupTrans.localEulerAngles = new Vector3 (0.0f, 0.0f, d);
			
			Transform tr = m_LineGroupTrans.GetChild(0);
			
			if (tr)
			{
				UISprite us = tr.GetComponent<UISprite> ();
				
				if (us)
				{
					us.width = length;

					// The line gets the cleared sprite only when this nation is openable and its
					// last troop entry is cleared. Every other case uses the uncleared sprite.
					if (TSingleton<CSUtilManager>.Instance.IsOpenableNationTID(curTID))
					{
						long lastTroops = TSingleton<CSUtilManager>.Instance.GetLastTroops(curTID);
						
						long isClear = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(lastTroops, (int)CSDefine.ePLYAER_DATA_KNAME.TROOPS_NUM);

						if (isClear <= 0)
						{
							TSingleton<CSUtilManager>.Instance.SetUISprite(us.gameObject, "Scenario_1012");
						}
						else
						{
							TSingleton<CSUtilManager>.Instance.SetUISprite(us.gameObject, "Scenario_1011");
						}
					}
					else
					{
						TSingleton<CSUtilManager>.Instance.SetUISprite(us.gameObject, "Scenario_1012");
					}
				}
			}
		}
		else
		{
			((Component)m_LineGroupTrans).gameObject.SetActive (false);
		}
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Floating notice texts. AddQueue collects them and PlayQueue hands them to the s6_1 text pool,
/// which shows one after another, each rising by a_MoveY and fading out over its last half second.
/// </summary>
public class CSTextQueue : TSingleton<CSTextQueue>
{
	private const float QUEUE_INTERVAL = 0.5f;

	private CSS6_1 m_UI;
	private List<MsgData> m_Queue = new List<MsgData>();
	private List<long> m_SoundQueue = new List<long>();
	private float m_EndTime = 0f;

	/// <summary>
	/// a_FontSize is the size of the label in the s6_2 view; the text pool keeps that label as it is.
	/// </summary>
	public void AddQueue(string a_Text, Vector3 a_Pos, Color a_Color, float a_Time = 4f, float a_Delay = 0f, float a_MoveY = 170f, int a_FontSize = 24, long a_SoundTID = 0L)
	{
		Color32 c = a_Color;
		MsgData data = new MsgData();
		data.text = string.Format("[{0:X2}{1:X2}{2:X2}]{3}[-]", c.r, c.g, c.b, a_Text);
		data.pos = a_Pos;
		data.move = new Vector3(0f, a_MoveY, 0f);
		data.time = a_Time;
		data.fadeTime = QUEUE_INTERVAL;
		data.delay = a_Delay;
		m_Queue.Add(data);
		m_SoundQueue.Add(a_SoundTID);
	}

	public void PlayQueue()
	{
		if (m_UI == null)
		{
			GameObject go = TSingleton<CS2DAssetManager>.Instance.OpenClone("s6_1");
			m_UI = go != null ? go.GetComponent<CSS6_1>() : null;
			if (m_UI == null)
				return;
			m_UI.Init();
		}

		for (int i = 0; i < m_Queue.Count; i++)
		{
			m_UI.AddMsg(m_Queue[i]);
			m_EndTime = Mathf.Max(m_EndTime, Time.time) + QUEUE_INTERVAL;
			m_EndTime = Mathf.Max(m_EndTime, Time.time + m_Queue[i].delay + m_Queue[i].time);
			if (m_SoundQueue[i] > 0)
			{
				string path = CSVDataParser.Instance.GetCSVData("Sound", "RES_SOUND_PATH", m_SoundQueue[i]);
				string name = CSVDataParser.Instance.GetCSVData("Sound", "RES_SOUND_NAME", m_SoundQueue[i]);
				TSingleton<CSSoundManager>.Instance.OnPlaySoundUIDirection(path + name);
			}
		}
		m_Queue.Clear();
		m_SoundQueue.Clear();
		m_UI.PlayQueue();
	}

	public bool IsShowing()
	{
		return m_UI != null && Time.time < m_EndTime;
	}

	public void Reset()
	{
		m_Queue.Clear();
		m_SoundQueue.Clear();
		m_EndTime = 0f;
		if (m_UI != null)
		{
			m_UI.Reset();
			m_UI.Init();
		}
	}
}

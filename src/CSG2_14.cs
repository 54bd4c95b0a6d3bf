/*
 * Shows local notices one at a time as a label that scrolls left, then deletes this UI once the
 * queue runs dry. OnOpenUI queues each notice and starts scrolling only when nothing is queued
 * yet. Each finished scroll dequeues the notice it showed and starts the next one. The notice
 * being shown stays at the head of the queue until its scroll ends, so a non-empty queue means a
 * scroll is already running.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSG2_14 : UIManager2
{
    private Queue<string>			m_NoticeQueue	= new Queue<string>();
    /// <summary>
    /// Scroll speed in local units per second; a notice's tween duration is the distance to its end
    /// position divided by this value.
    /// </summary>
    private float					m_Speed			= 50.0f;

    #region Base UI Manager
    protected override void OnDestroy()
    {
        // Drops pending notices so no completion callback finds leftovers from this instance.
        m_NoticeQueue.Clear();

        Release();
    }

    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g2_14_1_1_Label", Onxxx_g2_14_1_1_Label);
    }

    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);

        TSingleton<UIPrefabManager>.Instance.RemoveUIStack(this.gameObject.name);
    }
    #endregion

    /* Local 공지 스크립트 */
    private string Onxxx_g2_14_1_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        return string.Empty;
    }

    private string GetNotice()
	{
		return m_NoticeQueue.Peek();
	}

	private void OnUpdateNotice(GameObject a_GO)
	{
		string txt = GetNotice();
		if (string.IsNullOrEmpty(txt))
		{
			// An empty notice is skipped: it is dequeued and the next one is shown, or the UI is
			// deleted if none are left.
			m_NoticeQueue.Dequeue();

			if (m_NoticeQueue.Count > 0)
			{
				OnUpdateNotice(a_GO);
			}
			else
			{
				TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
			}
		}
		if (string.IsNullOrEmpty(txt) == false)
		{
			// Stops any earlier move on the label before it is reset to the start position.
			LeanTween.cancel(a_GO);

			a_GO.transform.localPosition = new Vector3(300.0f, 0.0f, 0.0f);

			float startPos = -300.0f;
			float play = 0.0f;

			if (a_GO != null)
			{
				UILabel label = a_GO.GetComponent<UILabel>();

				if (label != null)
				{
					label.text = txt;

					// The end point lies beyond the left edge by the label's width. For example, a
					// width of 200 gives an end of -500, and a duration of 500 / 50 = 10 seconds
					// to move from x = 300 to x = -500.
					startPos -= label.width;

					play = Mathf.Abs(startPos) / m_Speed;

					LeanTween.moveLocalX(a_GO, startPos, play).setOnComplete(() => 
					{
						m_NoticeQueue.Dequeue();

						if (m_NoticeQueue.Count > 0)
						{
							OnUpdateNotice(a_GO);
						}
						else
						{
							TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
						}
					});
				}
			}
		}
	}
	
	public void OnOpenUI(string a_Notice)
	{
		GameObject go = GetGameObject("g2_14_1_1_Label");

		if (go != null)
		{
			// While a notice is scrolling, only enqueue; the running tween's completion callback
			// picks this one up.
			if (m_NoticeQueue.Count > 0)
			{
				m_NoticeQueue.Enqueue(a_Notice);
			}
			else
			{
				m_NoticeQueue.Enqueue(a_Notice);

				OnUpdateNotice(go);
			}
		}
	}

}

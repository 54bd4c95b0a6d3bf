/*
 * Holds commands with due times and runs each one once, in list order, when its time has passed.
 */
using System.Collections.Generic;
using UnityEngine;

// Commands held back for a delay; CSGameUpdator runs the due ones every frame.
public class CMDQUEUE
{
	public enum CMDID_TYPE
	{
		CMDID_UPDATEPOSITION_BATTLEICON
	}

	private List<KeyValuePair<float, CMDPARAM>> m_Queue = new List<KeyValuePair<float, CMDPARAM>>();

	public void AddCommand(float a_Delay, CMDPARAM a_Cmd)
	{
		// Due time is absolute: a 0.5 delay at Time.time 10 comes due at 10.5.
		m_Queue.Add(new KeyValuePair<float, CMDPARAM>(Time.time + a_Delay, a_Cmd));
	}

	public void CheckCommand()
	{
		for (int i = 0; i < m_Queue.Count; )
		{
			// Not yet due, so it stays and the loop steps on.
			if (m_Queue[i].Key > Time.time)
			{
				++i;
				continue;
			}
			CMDPARAM cmd = m_Queue[i].Value;
			// Removed before running, so i already points at the next entry.
			m_Queue.RemoveAt(i);
			switch (cmd.CMDID)
			{
			case CMDID_TYPE.CMDID_UPDATEPOSITION_BATTLEICON:
				CSBattleObjectMgr.Instance.m_Battledata.UpdateBattleIconPosition(cmd.par1, cmd.par2, cmd.par3, cmd.par4);
				break;
			}
		}
	}
}

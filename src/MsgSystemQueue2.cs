/*
 * Buffers messages in first-in, first-out order. OnMessage wraps its arguments in a MSG_INFO and
 * enqueues it. DeQueue and Peek hand back the oldest entry, or null when nothing is waiting, and
 * OnReset drops every pending entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class MsgSystemQueue2
{
	private Queue<MsgSystemQueue2.MSG_INFO> messageQueue = new Queue<MsgSystemQueue2.MSG_INFO>();

	public class MSG_INFO
	{
		public string		MSGS_ID;
		public long			KeyVar;
		public long			KeyValue;
		public List<long>	titlexxx;
		public List<long>	contentsxxx;
		public List<long>	controlxxx;
	}

	public void	OnMessage(string MSG_ID, long KeyVar, long KeyValue, List<long> titlexxx, List<long> contentsxxx, List<long> controlxxx)
	{
		MSG_INFO msgInfo = new MSG_INFO();

		msgInfo.MSGS_ID						= MSG_ID;
		
		// The lists are stored by reference, so later changes the caller makes to them show up in
		// the queued message.
		msgInfo.titlexxx					= titlexxx;
		msgInfo.contentsxxx					= contentsxxx;
		msgInfo.controlxxx					= controlxxx;

		msgInfo.KeyVar						= KeyVar;
		msgInfo.KeyValue					= KeyValue;
		
		messageQueue.Enqueue(msgInfo);
	}

	public long	GetSize()
	{
		return messageQueue.Count;
	}

	public MSG_INFO	DeQueue()
	{
		// Checking first turns an empty queue into a null result instead of the exception
		// Queue.Dequeue would throw.
		if (!IsEmpty())
		{
			return messageQueue.Dequeue();
		}

		return null;
	}

	public MSG_INFO	Peek()
	{
		if (!IsEmpty())
		{
			return messageQueue.Peek();
		}

		return null;
	}

	public bool IsEmpty()
	{
		if (messageQueue.Count == 0)
		{
			return true;
		}

		return false;
	}

	public void OnReset()
	{
		messageQueue.Clear();

		if (CSUtils.IsDebug())
		{
			Debug.LogError("Reset : MsgSystemQueue2");
		}
	}
}

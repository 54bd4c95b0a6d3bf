/*
 * A first-in, first-out queue of message records, each packing a message id, a command id, two
 * lists of longs, a variable name and a fixed message string.
 */
using System.Collections.Generic;

public class MsgSystemQueue
{
	public class MSG_UNIT
	{
		public string MSGS_ID;
		public long cmdid;
		public List<long> xxxlist;
		public List<long> joincmdlist;
		public string keyVarName;
		public string constMsg;
	}
	private Queue<MsgSystemQueue.MSG_UNIT> msgQueue = new Queue<MsgSystemQueue.MSG_UNIT>();
	public void EnQueue(string MSGS_ID, long cmdid, List<long> xxxlist, List<long> joincmdlist, string keyVarName, string constMsg)
	{
		MsgSystemQueue.MSG_UNIT @object = new MsgSystemQueue.MSG_UNIT();
		@object.MSGS_ID = MSGS_ID;
		@object.cmdid = cmdid;
		@object.xxxlist = xxxlist;
		@object.joincmdlist = joincmdlist;
		@object.keyVarName = keyVarName;
		@object.constMsg = constMsg;
		this.msgQueue.Enqueue(@object);
	}
	public long GetSize()
	{
		return (long)this.msgQueue.Count;
	}
	public MsgSystemQueue.MSG_UNIT DeQueue()
	{
		// Queue<T>.Dequeue throws InvalidOperationException when empty, so check IsEmpty or
		// GetSize first.
		return this.msgQueue.Dequeue();
	}
	public bool IsEmpty()
	{
		return this.msgQueue.Count == 0;
	}
}

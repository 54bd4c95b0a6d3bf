// Stand-in for the game's servers: the commander guide's spirit use (a commander's fragments, by the Item
// table's ITEM_SIPRIT_AMOUNT, become the commander of ITEM_SPIRIT_GETCMD) and the collection history its voice
// and photo buttons ask for.
using System.Text.Json.Nodes;
using LanvoTra;

static class Guide
{
	// The collection history (ChampHistory: a record by commander TID, kept in the nation's "champHistory"): a TID
	// the player has not had before is recorded and sent.
	internal static void Collect(Session s, long tid)
	{
		if (Shop.Record(s, "champHistory", tid) == null)
			Shop.Put(s, "champHistory", PacketCommandVariables.c_Catagorie_champhistory_EID, tid);
	}

	// v64 fragment item tid.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_DOWNGRAVESPIRIT)]
	static void UseSpirit(Session s, Request r)
	{
		long tid = r.In.ReadVarint64(), commander = Items.Table("Item", "ITEM_SPIRIT_GETCMD", tid), need = Items.Table("Item", "ITEM_SIPRIT_AMOUNT", tid);
		if (commander <= 0 || need <= 0 || !Items.Take(s, tid, need))
			s.SendError("Not enough fragments");
		else
		{
			long uid = Shop.Give(s, 1, commander, 1)[0];
			s.SendSerial(PacketCommandID.PCCOMMAND_GC_LUCY_USE_RESULT_BIN_VAR2, o => { o.WriteVariant64(uid); o.WriteVariant64(tid); });
		}
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_LOADING_COMPLETE_VAR0);
	}
}

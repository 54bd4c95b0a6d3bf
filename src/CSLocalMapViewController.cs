using LanvoTra;
using LanvoTra.PlayerData;

/// <summary>
/// The player's own city: building levels, and the info window of another player met there.
/// </summary>
public class CSLocalMapViewController
{
	private static CSLocalMapViewController _instance;

	public static CSLocalMapViewController Instance
	{
		get
		{
			if (_instance == null)
				_instance = new CSLocalMapViewController();
			return _instance;
		}
	}

	/// <summary>
	/// A building of group a_BuildingID * 1000 has template id group + level; 0 when not built.
	/// </summary>
	public long GetBuildingLV(long a_BuildingID)
	{
		Nation nation = CSPlayer.Instance.GetPlayerNation();
		UserBuilding building = nation.GetUserBuilding(nation.GetBuilingUIDByGID(a_BuildingID * 1000));
		long tid = 0;
		if (building != null)
			building.GetData((long)Protocol.DATA_CODE.USERBUILDING_NUSERBUILDINGTID, out tid);
		return tid % 1000;
	}

	public void ShowLocalOtherUserInfo(long a_AID)
	{
		CSG25_1 ui = TSingleton<UIPrefabManager>.Instance.UIOpen("g25_1", true) as CSG25_1;
		if (ui != null)
		{
			ui.UpdateUserInfo(a_AID, (long)OtherUserInfoType.OUIT_WatchFromOtherUser);
			ui.UpdateTab();
		}
	}
}

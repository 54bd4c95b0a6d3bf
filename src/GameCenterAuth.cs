/// <summary>
/// Game Center identity sent as the token of a Game Center login (JSON through JsonUtility).
/// </summary>
[System.Serializable]
public class GameCenterAuth
{
	public string playerId;
	public string bundleId;
	public string publicKeyUrl;
	public string signature;
	public string salt;
	public long timestamp;
}

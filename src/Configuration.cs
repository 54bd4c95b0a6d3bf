/// <summary>
/// Keys of Resources/Configuration/SGConfiguration (GlobalConfig.InitConfig reads them by name).
/// </summary>
public enum Configuration
{
	EXEVER,
	SERVERTYPE,
	TESTSMARTUI,
	TAOBAO,
	RESOLUTION,
	STORETYPE,
	MOBAGE,
	EXTERNAL,
	STAGE,
	ADBRIX,
	REVOLUTION,
}

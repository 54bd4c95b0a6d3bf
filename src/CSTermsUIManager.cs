/// <summary>
/// Terms screen (Internal/UI/2D/0005_Terms). Agreeing stores the agreement the intro waits for
/// and closes the screen.
/// </summary>
public class CSTermsUIManager : UIManager2
{
	protected override void OnDestroy()
	{
		Release();
	}

	protected override void InitUIManager()
	{
		EventButtonAdder("0005_Terms_1_AgreeBtn", "OnClick_AgreeBtn");
	}

	private void OnClick_AgreeBtn()
	{
		PlayerPrefsInfo.Instance.SetTermsState(true);
		TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
	}
}

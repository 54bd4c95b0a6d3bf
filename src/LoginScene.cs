/*
 * Login scene lifecycle. Enter starts the title music, clears the text queue and, unless the
 * auto-login test is on, builds the title screen and picks the next login step; with the test on
 * it only starts auto-login. Exit shows a server-specific popup and removes each title and login
 * UI piece it finds.
 */
using System.Collections;
using UnityEngine;

public class LoginScene : BaseScene
{
	public LoginScene()
	{
	}

	protected override void Register()
	{
	}

	public override void Enter()
	{
		base.Enter();
		this.InitBGM();
		TSingleton<CSTextQueue>.Instance.Reset();
		if (!GlobalConfig.Instance.IsAutoLoginTest)
		{
			if (TSingleton<CS2DAssetManager>.Instance.IsClones("9902_globalsprite"))
			{
				TSingleton<CS2DAssetManager>.Instance.CloseClone("9902_globalsprite");
			}
			// The title effect and intro UI are built only when no g11_5 manager exists yet, and
			// each also checks its own existence, so re-entry does not duplicate them.
			if (!TSingleton<UIPrefabManager>.Instance.IsUIManger("g11_5"))
			{
				TSingleton<UIPrefabManager>.Instance.UIOpen("g11_5", true, false);
				if (!TSingleton<CS2DAssetManager>.Instance.IsClones("Internal/Effect/FX_Title_ver01"))
				{
					this.effectObj = TSingleton<CS2DAssetManager>.Instance.OpenClone("Internal/Effect/FX_Title_ver01", null, Vector3.zero);
					if (this.effectObj != null)
					{
						// Uniform scale and the 3DEffect layer, which NGUITools.SetLayer applies
						// to the object and its children.
						this.effectObj.transform.localScale = new Vector3(23.83395f, 23.83395f, 23.83395f);
						int layer = LayerMask.NameToLayer("3DEffect");
						NGUITools.SetLayer(this.effectObj, layer);
					}
				}
				if (!TSingleton<CS2DAssetManager>.Instance.IsGO("Internal/UI/2D/0001_intro"))
				{
					GameObject ui = TSingleton<CS2DAssetManager>.Instance.OpenGO("Internal/UI/2D/0001_intro");
					if (ui != null)
					{
						ui.transform.parent = TSingleton<CS2DAssetManager>.Instance.UIBaseRoot.transform;
						// Setting the parent keeps world scale by changing localScale, so scale is
						// forced back to one afterwards.
						ui.transform.localScale = Vector3.one;
						CSIntroUIManager introManager = ui.GetComponent<CSIntroUIManager>();
					}
				}
			}
			if (!TSingleton<UIPrefabManager>.Instance.IsUIActivate("g11_1"))
			{
				TSingleton<UIPrefabManager>.Instance.UIOpen("g11_1", true, false);
			}
			// With account linking on, the login connection is opened if needed before the link
			// request; otherwise one specific stored login type opens g11_6 when it is not active.
			if (GlobalConfig.Instance.IsAccountLinking)
			{
				if (!CSLoginConnector.Instance.IsConnected())
				{
					CSLoginConnector.Instance.ConnectLogin();
				}
				CSLoginConnector.Instance.RequestAccountLink();
			}
			else
			{
				UserLoginType userLoginType = PlayerPrefsInfo.Instance.GetUserLoginType();
				if (userLoginType == UserLoginType.KAKAO_LOGIN)
				{
					if (!TSingleton<UIPrefabManager>.Instance.IsUIActivate("g11_6"))
					{
						TSingleton<UIPrefabManager>.Instance.UIOpen("g11_6", true, false);
					}
				}
			}
		}
		else
		{
			GlobalConfig.Instance.StartAutoLogin();
		}
	}

	public override void Exit()
	{
		// The popup depends on server type; any other type shows none.
		if (GlobalConfig.Instance.GetServerType() == ServerType.SGH2_REVOLLIVE)
		{
			TSingleton<SGIgawManager>.Instance.ShowPopup("popup_live");
		}
		else if (GlobalConfig.Instance.GetServerType() == ServerType.SGH2_REVOLTEST)
		{
			TSingleton<SGIgawManager>.Instance.ShowPopup("popup_test");
		}
		if (TSingleton<CS2DAssetManager>.Instance.IsGO(this._TitleUIName))
		{
			TSingleton<CS2DAssetManager>.Instance.DestroyGO(this._TitleUIName);
		}
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g11_1"))
		{
			TSingleton<UIPrefabManager>.Instance.UIDelete("g11_1");
		}
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g11_2"))
		{
			TSingleton<UIPrefabManager>.Instance.UIDelete("g11_2");
		}
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g11_3"))
		{
			TSingleton<UIPrefabManager>.Instance.UIDelete("g11_3");
		}
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g11_5"))
		{
			TSingleton<UIPrefabManager>.Instance.UIDelete("g11_5");
		}
		if (TSingleton<CS2DAssetManager>.Instance.IsGO("Internal/UI/2D/0001_intro"))
		{
			TSingleton<CS2DAssetManager>.Instance.DestroyGO("Internal/UI/2D/0001_intro");
		}
		// Title effect clones are destroyed without an existence check, unlike the other pieces.
		TSingleton<CS2DAssetManager>.Instance.DestroyClones("Internal/Effect/FX_Title_ver01");
		base.Exit();
	}

	private void InitBGM()
	{
		TSingleton<CSSoundManager>.Instance.OnPlaySoundBGDirectly("Internal/Sound/BGMHime/M20");
	}

	private IEnumerator WaitLoginConnector()
	{
		// Polls every 0.5 s; since the state is read before yielding, one more 0.5 s wait follows
		// the read that sees a connection, and no wait happens if already connected.
		bool connected = CSLoginConnector.Instance.IsConnected();
		WaitForSeconds wait = new WaitForSeconds(0.5f);
		while (!connected)
		{
			connected = CSLoginConnector.Instance.IsConnected();
			yield return wait;
		}
		string guestId = PlayerPrefsInfo.Instance.GetGuestId();
		string guestPass = PlayerPrefsInfo.Instance.GetGuestPw();
		// A guest ID is requested only when both the stored ID and password are empty; if either
		// is set, g11_1 opens unless its manager already exists.
		if (string.IsNullOrEmpty(guestId) && string.IsNullOrEmpty(guestPass))
		{
			CSLoginConnector.Instance.RequestGuestID();
		}
		else if (!TSingleton<UIPrefabManager>.Instance.IsUIManger("g11_1"))
		{
			TSingleton<UIPrefabManager>.Instance.UIOpen("g11_1", true, false);
		}
		yield return null;
	}

	private GameObject effectObj;

	private string _TitleUIName = "Internal/UI/2D/LogoLight";

	private string _LightName = "Internal/UI/2D/DirectionalLight";

	private string _LightEffectName = "Internal/Effect/Login_Aura";
}

/*
 * Defines the scene lifecycle that concrete scenes override: Init runs the Register hook, Caching
 * marks per-scene caching as done, Enter sets up the main camera, and Exit tears down shared UI
 * and sound state. Subclasses extend these hooks and call the base versions to keep the shared
 * setup and cleanup.
 */
using UnityEngine;


//==============================================================================================
public class BaseScene : MonoBehaviour
{
	[HideInInspector]
	public bool m_IsCachingDone = false;		//씬 별 리소스 캐싱이 필요한 경우에 쓰입니다.

	//=============================================================================
	public virtual void Init()
	{
		// Register Scene Object
		Register();
	}

	protected virtual void Register()
	{

	}

	//Call once In The Game Lifetime
	public virtual void Caching()
	{
		// Subclasses that override Caching must call this base version, or the flag stays false.
		m_IsCachingDone = true;
	}
	//====================================

	public virtual void Enter()
	{
		// InitCamera is virtual, so a subclass override runs here in place of the base camera
		// setup.
		InitCamera();
	}
	public virtual void Exit()
	{
		TSingleton<UIPrefabManager>.Instance.AllUICleanup();
		TSingleton<CSNoticeWrapper>.Instance.ResetData();
		TSingleton<CSUIDepthManager>.Instance.Reset();
		TSingleton<CSSoundManager>.Instance.OnDestroyAllSoundBGM_ExceptPlaying();

		// 러프한 메모리 초기화
		TSingleton<ResourceMgr>.Instance.ClearAtlas();
		// Atlases are cleared first so their assets are no longer referenced and can be unloaded
		// here.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	public virtual void Reset()
	{

	}

	//=============================================================
	protected virtual void InitCamera()
	{
		// If no object is tagged MainCamera, the camera manager keeps whatever camera it had
		// before.
		GameObject findCam = GameObject.FindWithTag("MainCamera");
		if (findCam != null)
		{
			Camera cameraComponent = findCam.GetComponent<Camera>();
			TSingleton<CSCameraManager>.Instance.SetMainCamera(cameraComponent);
		}
	}

	public virtual void UpdateScene()
	{

	}
}

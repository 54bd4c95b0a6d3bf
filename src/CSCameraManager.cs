/*
 * Keeps one persistent instance that holds the main, 2D and 3D camera references, letterboxes
 * cameras to the device aspect ratio, converts points between screen and world space, and drives
 * battle camera moves with LeanTween. SetMainCamera, called directly or through OnInitialize, must
 * run before the conversion and movement methods. The conversions return zero or their input when
 * no main camera is set, but the tween methods use the main and 3D cameras without a null check.
 * Screen-space results flip y so that it is measured from the top.
 */
using UnityEngine;

public class CSCameraManager : TSingleton<CSCameraManager>
{
	private Camera m_MainCamera;
	private Camera m_Camera2D;
	private Camera m_Camera3D;

	private CSInputCamera		_cameraInput;

	private CS3DImage			_cs3DImage;

	protected override void Awake()
	{
		// A later copy destroys its own GameObject, so only the first instance survives scene
		// loads and runs Settings.
		if(FindObjectsOfType(typeof(CSCameraManager)).Length > 1)
		{
			Destroy(this.gameObject);
		}
		else
		{
			DontDestroyOnLoad(this.gameObject);
			Settings();
		}
	}

	public Camera _MainCamera { get { return m_MainCamera; } }
	public Camera _Camera2D	{ get { return m_Camera2D; } }
	public Camera _Camera3D	{ get { return m_Camera3D; } }

	private void Settings(){
		
	}

	public void OnInitialize() {
		SetMainCamera (Camera.main);
	}

	public GameObject GetMainCamera()
	{
		if (m_MainCamera != null)
			return m_MainCamera.gameObject;
		return null;
	}

	public GameObject GetCamera2DGO()
	{
		if (m_Camera2D != null)
			return m_Camera2D.gameObject;
		return null;
	}

	public GameObject GetCamera3DGO() {
		if (m_Camera3D != null)
			return m_Camera3D.gameObject;
		return null;
	}

	public void SetMainCamera(Camera a_Camera)
	{
		if (a_Camera != null) {
			// The scale factor is refreshed before the camera is stored and its viewport rects are
			// applied.
			MainScreenController.Instance.SetScaleFactor();

			m_MainCamera = a_Camera;

			SetResolutionCamera (m_MainCamera);
		}
	}

	public void SetResolutionCamera(Camera a_Camera){
		if (a_Camera != null) {
			// GetComponentsInChildren includes the camera itself, so the main camera and every
			// child camera get the same viewport rect.
			Camera[] cameras = a_Camera.gameObject.GetComponentsInChildren<Camera> ();
			for (int i = 0; i < cameras.Length; i++) {
				SetResolutionCameraSettings (cameras [i]);
			}
		}
	}

	public void SetResolutionCameraSettings(Camera a_Camera){
		if (a_Camera != null) {
			float resolutionRatio = TSingleton<CSUtilManager>.Instance.GetResolutionRatioDevice ();

			float x = 0;
			float y = 0;
			float width = 0;
			float height = 0;

			// A ratio of 1 or less keeps full width and centres the picture vertically: 0.8 gives
			// y 0.1 and height 0.8. A larger ratio is inverted first: 1.25 becomes 0.8, which
			// gives x 0.1 and width 0.8.
			if (resolutionRatio <= 1) {
				x = 0;
				y = (1 - resolutionRatio) / 2;
				width = 1;
				height = resolutionRatio;
			} else {
				resolutionRatio = 1 / resolutionRatio;

				x = (1 - resolutionRatio) / 2;
				y = 0;
				width = 1 - (1 - resolutionRatio);
				height = 1;
			}

			// The active render target is cleared to black before the new rect is set.
			GL.Clear (true, true, Color.black);
			a_Camera.rect = new Rect(x,y,width,height);
		}
	}

	public void SetCamera2D(Camera a_Camera)
	{
		m_Camera2D = a_Camera;
	}

	public void SetCamera3D(Camera a_Camera)
	{
		m_Camera3D = a_Camera;
		// Only the 3D camera itself gets the letterbox rect here, not its children.
		TSingleton<CSCameraManager>.Instance.SetResolutionCameraSettings (m_Camera3D);
	}

	public void SetInputCamera(CSInputCamera a_inputCamera) {
		_cameraInput = a_inputCamera;
	}

	public void Make3DEffect_InpuCamera(Vector3 pos) {
		if(_cameraInput != null) {
		    _cameraInput.Make3DEffect_InpuCamera(pos);
		}
	}

	public void SetEffect_InpuCamera(bool flag) {
		if(_cameraInput != null) {
			_cameraInput.SetEffect(flag);
		}
	}

	public Vector3 GetWorldToScreenPoint(Vector3 pos) {
		if(_MainCamera != null) {
			Vector3 screenPos = _MainCamera.WorldToScreenPoint(pos);
			// Unity's screen y grows upward. Subtracting it from Screen.height measures from the
			// top: with a height of 1080, y 200 becomes 880.
			screenPos.y = Screen.height - screenPos.y;
			return screenPos;
		}
			
		return Vector3.zero;
	}

	public void Move_BSMeleeMove1st_Type1(Vector3 posMainCamDest, float bgCamMovePos, float ordMoveTime, float delayMoveTime, LeanTweenType easyType) {
		// 실제 이동에 걸리는 시간은 delay + 실제 이용시간

		float smallDelayTime = 0.2f;
		// With ordMoveTime 1.0 and delayMoveTime 0.3, the tween runs 0.8s after a 0.5s delay and
		// ends at 1.3s, which is delay plus ordMoveTime. The 3D camera moves only on x.
		float execMoveTime = ordMoveTime - smallDelayTime;

		// 이동할 미리 딜레이, 이로 인해 이제 초기 이동에 걸리는 딜레이 시간이 추가 된다.
		float realDelayTime = delayMoveTime + smallDelayTime;

		LeanTween.move (_MainCamera.gameObject, posMainCamDest, execMoveTime).setDelay (realDelayTime).setEase(easyType);
		LeanTween.moveX (m_Camera3D.gameObject, bgCamMovePos, execMoveTime).setDelay (realDelayTime).setEase(easyType);
	}

	public void Move_BSRangeMove1st_Type1(Vector3 posMainCamDest, float desXPos, float finMoveTime) {
		float tempDealyTime = 0.25f;
		// The tween always lasts 0.25s and starts at finMoveTime minus 0.25, so it ends at
		// finMoveTime. A finMoveTime of 1.0 starts it at 0.75.
		float tempofindTime = finMoveTime - tempDealyTime;
		LeanTween.move (_MainCamera.gameObject, posMainCamDest, tempDealyTime).setDelay (tempofindTime).setEase (LeanTweenType.easeInOutCubic);
		LeanTween.moveX (m_Camera3D.gameObject, desXPos, tempDealyTime).setDelay (tempofindTime).setEase (LeanTweenType.easeInOutCubic);
	}

	public void Move_ProcessBattleCameraOnNewTurn(Vector3 posMainCamDest, float desXPos){
		// Cancelling pending tweens first keeps earlier delayed moves from overriding this 0.1s
		// snap.
		LeanTween.cancel(_MainCamera.gameObject);
		LeanTween.cancel(m_Camera3D.gameObject);
		LeanTween.move (_MainCamera.gameObject, posMainCamDest, 0.1f).setEase (LeanTweenType.easeOutQuad);
		LeanTween.moveX (m_Camera3D.gameObject, desXPos, 0.1f).setEase (LeanTweenType.easeOutQuad);
	}

	public void ShakeCameraY(float a_yRange, float a_PlayTime, float a_DelayTime, LeanTweenType a_easyType)
	{
		if( _Camera3D != null )
		{
			TSingleton<CSActTweenManager>.Instance.ActShakeY(_Camera3D.gameObject, a_yRange, a_PlayTime, a_DelayTime);
		}
	}

	public void SetGOPixelToWorldPos(GameObject go, int xPos, int yPos, int zPos){
		float tempxPos = MainScreenController.GetXLength (xPos);
		float tempyPos = MainScreenController.GetXLength (yPos);
		GameObject goCamera = GameObject.Find ("Main Camera");
		Camera cameraTemp = goCamera.GetComponent<Camera> ();
		if (cameraTemp != null) {
			// zPos is the point's distance from the camera for the projection, and afterwards it
			// also replaces the world z.
			Vector3 screenPos = new Vector3 (tempxPos, tempyPos, zPos);
			Vector3 initalPos = cameraTemp.ScreenToWorldPoint (screenPos);
			initalPos.z = zPos;
			go.transform.position = initalPos;
		}
	}

	public Vector3 ScreenToWorldPoint(Vector3 vPos) {
		if (_MainCamera != null) {
			return _MainCamera.ScreenToWorldPoint (vPos);
		}

		return vPos;
	}

	public Vector3 ScreenToWorldPoint_FromServer(float posX, float posY, float posZ) {
		Vector3 pos = new Vector3(posX, posY, posZ);
		if (_MainCamera != null) {
			Vector3 returnPos = _MainCamera.ScreenToWorldPoint (pos);
			// Subtracting the camera position makes the point relative to the camera, so the
			// result does not depend on where the camera has moved. z stays as passed.
			returnPos.x -= _MainCamera.transform.position.x;
			returnPos.y -= _MainCamera.transform.position.y;
			returnPos.z = pos.z;
			return returnPos;
		}

		return pos;
	}

	// 캐릭터 관련 procees
	public Vector3 WorldToScreenPoint_Characteor(Vector3 vPos) {
		if (_MainCamera != null) {
			float sortZ = vPos.z;

			// This reverses ScreenToWorldPoint_FromServer: the camera offset is added back before
			// projection, then y is flipped and the input z is kept.
			vPos.x += _MainCamera.transform.position.x;
			vPos.y += _MainCamera.transform.position.y;

			Vector3 returnPos = _MainCamera.WorldToScreenPoint (vPos);

			returnPos.y = Screen.height - returnPos.y;
			returnPos.z = vPos.z;

			return returnPos;
		}

		return vPos;
	}

	public void Test_CameraSize() {
		Debug.LogError (Screen.width + " | " + Screen.height);
		Debug.LogError (_MainCamera.orthographicSize);
		Debug.LogError (_MainCamera.aspect);
	}

	public void Set_3DImage() {
		// The search covers the main camera and its children, and Init runs only when a component
		// is found.
		_cs3DImage = m_MainCamera.transform.GetComponentInChildren<CS3DImage>();

		if (_cs3DImage != null) {
			_cs3DImage.Init ();
		}
	}

	public GameObject Load_CS3dImageObject() {
		if (_cs3DImage != null) {
			// This returns a new clone each call, and null until Set_3DImage has found a
			// CS3DImage.
			return (GameObject)Instantiate (_cs3DImage.gameObject);
		}
		return null;
	}
}

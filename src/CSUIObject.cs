/*
 * Pins a UI element to a building's position. SetKeyValue reads the base X and Y for a key from
 * the GaBldgList CSV table. Each LateUpdate converts that point under the UI root through the main
 * camera, and nothing moves until a positive key is set and Start has cached root and camera.
 */
using UnityEngine;

public class CSUIObject : MonoBehaviour
{
	private UIRoot _root = null;
	private Camera _camera = null;
	private long mKeyValue = 0;
	private Vector3 mBldPos;

	public void Start()
	{
		_root = TSingleton<CS2DAssetManager>.Instance.UIMainRoot.GetComponent<UIRoot>();
		_camera = TSingleton<CSCameraManager>.Instance._MainCamera;
	}
	
	private void	OnDestroy()
	{
		_root = null;
		_camera = null;
	}

	public void SetKeyValue(long keyValue)
	{
		mKeyValue = keyValue;

		long dFirstPosAdd = CSVDataParser.Instance.GetCSVIntData("GaBldgList", "GA_BLD_BASE_XPOS", keyValue);
		long dSecondPosAdd = CSVDataParser.Instance.GetCSVIntData("GaBldgList", "GA_BLD_BASE_YPOS", keyValue);

		mBldPos = new  Vector3(dFirstPosAdd, dSecondPosAdd, 0);
	}


	public void	LateUpdate()
	{
		if (mKeyValue <= 0)
		{
			return;
		}

		if (null != _root && null != _camera)
		{
			transform.localPosition = TSingleton<CSUtilManager>.Instance.GetWorldToScreenPosition(_root, _camera, mBldPos);
		}
	}
}

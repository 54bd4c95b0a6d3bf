/*
 * Shows a chat speech bubble above a world position. It colours the text by chat type, wraps it
 * every 16 characters and hides it again after a delay that grows with the text length. OnOpenUI
 * caches the components and must run first; until it does, the position and text calls do nothing.
 */
using UnityEngine;
using System.Collections;

public class CSG1_36 : MonoBehaviour
{
	UISprite _Sprite;
	UILabel _lbl;

	UIRoot _root;
	Camera _camera;

	public void OnOpenUI(Vector3 a_Pos)
	{
		_Sprite = GetComponent<UISprite>();
		_lbl = GetComponentInChildren<UILabel>();
		_root = TSingleton<CS2DAssetManager>.Instance.UIMainRoot.GetComponent<UIRoot>();
		_camera = TSingleton<CSCameraManager>.Instance._MainCamera;

		SetSpriteAlpha(0.0f);
		OnUpdatePosition(a_Pos);
	}

	public void OnUpdateText(string a_Text, CSEnum.CHAT.OUTPUT_TYPE a_Type)
	{
		if(_lbl != null && string.IsNullOrEmpty(a_Text) == false)
		{
            switch (a_Type)
            {
				case CSEnum.CHAT.OUTPUT_TYPE.GUILD:
					_lbl.color = NGUIText.ParseColor32(CSReadOnly.COLOR_HEX_CHAT_BLUE);
					break;
				case CSEnum.CHAT.OUTPUT_TYPE.WHISPER:
					_lbl.color = NGUIText.ParseColor32(CSReadOnly.COLOR_HEX_CHAT_PURPLE);
					break;
				case CSEnum.CHAT.OUTPUT_TYPE.NORMAL:
					_lbl.color = NGUIText.ParseColor32(CSReadOnly.COLOR_HEX_CHAT_WHITE);
					break;
            }
			

			// Stopping the coroutine by name first restarts the timer, so a new message replaces
			// the old one for its full duration. Chat types without a case keep the previous
			// colour.
			StopCoroutine("OnUpdateTextCoroutine");
			StartCoroutine("OnUpdateTextCoroutine", a_Text);
		}
	}

	public void OnUpdatePosition(Vector3 a_Pos)
	{
		if(_root != null && _camera != null)
		{
			// The point is raised 30 units in y before conversion, so the bubble sits above the
			// given position.
			Vector3 _tempPos = new Vector3(a_Pos.x, a_Pos.y + 30.0f, a_Pos.z);
			this.transform.localPosition = TSingleton<CSUtilManager>.Instance.GetWorldToScreenPosition(_root, _camera, _tempPos);
		}
	}

	IEnumerator OnUpdateTextCoroutine(string a_Text)
	{
		_lbl.text = GetSpeechText(a_Text);
		SetSpriteAlpha(1.0f);

		// A 20-character message stays for 3 + 2 = 5 seconds.
		float interval = (a_Text.Length / 10.0f);
		yield return new WaitForSeconds(3.0f + interval);

		_lbl.text = string.Empty;
		SetSpriteAlpha(0.0f);
	}

	string GetSpeechText(string a_Text)
	{
		string _str = a_Text;
		int _maxLen = 16;
		// The insert index adds i - 1 for the newlines already inserted. A 40-character text gets
		// breaks at 16 and 33, and a text of exactly 16 characters gets none.
		for(int i = 1; a_Text.Length > (_maxLen * i); ++i)
		{
			_str = _str.Insert(_maxLen * i + (i - 1), "\n");
		}
		return _str;
	}

	void SetSpriteAlpha(float a_Alpha)
	{
		if(_Sprite != null)
		{
			_Sprite.alpha = a_Alpha;
		}
	}

	void OnDestroy()
	{
		StopCoroutine("OnUpdateTextCoroutine");

		_lbl = null;
		_root = null;
		_camera = null;
	}
}

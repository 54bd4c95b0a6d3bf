/*
 * Fits a background to the camera once in Awake: the collider and child sprite positions stretch
 * by visible world width over 320, sprite scales follow screen pixels over 960x540, and up to four
 * tiles are placed in a 2x2 grid. SetTexture later swaps a tile's texture from the serialized
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSResolutionBG : MonoBehaviour
{
	public CSResolutionBG()
	{
	}

	private void Awake()
	{
		// View size in world units; e.g. orthographicSize 5 and aspect 1.6 give height 10, width
		// 16 and widthRatio 0.05.
		float height = Camera.main.orthographicSize * 2f;
		float width = Camera.main.aspect * height;
		float widthRatio = width / 320f;
		if (this._collider != null)
		{
			// Only the x scale is multiplied; y is fixed at 0.9 and z at 1.
			this._collider.transform.localScale = new UnityEngine.Vector3(this._collider.transform.localScale.x * widthRatio, 0.9f, 1f);
		}
		float scaleX = (float)Screen.width / 960f;
		float scaleY = (float)Screen.height / 540f;
		PackedSprite[] componentsInChildren = base.GetComponentsInChildren<PackedSprite>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			UnityEngine.Vector3 localScale = componentsInChildren[i].transform.localScale;
			UnityEngine.Vector3 localPosition = componentsInChildren[i].transform.localPosition;
			componentsInChildren[i].transform.localPosition = new UnityEngine.Vector3(localPosition.x * widthRatio, localPosition.y, localPosition.z);
			componentsInChildren[i].transform.localScale = new UnityEngine.Vector3(localScale.x * scaleX, localScale.y * scaleY, localScale.z);
		}
		for (int j = 0; j < this._arrBG.Length; j++)
		{
			if (this._arrBG[j] != null)
			{
				// Tile 0 stays put; 1 sits one view width right, 2 one view height down, 3
				// diagonally right and down.
				switch (j)
				{
					case 1:
						this._arrBG[j].localPosition = new UnityEngine.Vector3(width, 0f, 0f);
						break;
					case 2:
						this._arrBG[j].localPosition = new UnityEngine.Vector3(0f, -height, 0f);
						break;
					case 3:
						this._arrBG[j].localPosition = new UnityEngine.Vector3(width, -height, 0f);
						break;
					default:
						break;
				}
			}
		}
	}

	public void SetTexture(int index_Object, int index_Texture)
	{
		Transform transform = this._arrBG[index_Object];
		if (transform != null)
		{
			// The texture index is checked against the list, but index_Object must already be a
			// valid _arrBG index.
			if (index_Texture < this._list_TextureBG.Count)
			{
				CS3DImage component = transform.GetComponent<CS3DImage>();
				if (component != null)
				{
					component.SetMainTexture(this._list_TextureBG[index_Texture]);
				}
			}
		}
	}

	[SerializeField]
	private Transform _collider;

	[SerializeField]
	private Transform[] _arrBG = new Transform[4];

	[SerializeField]
	private List<Texture2D> _list_TextureBG = new List<Texture2D>();
}

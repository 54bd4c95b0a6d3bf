/*
 * In Start, builds one sprite through an instantiated SpriteManager prefab and draws it on layer
 * 1, then instantiates a second sprite prefab and plays its animation 0, both at the origin.
 */
using UnityEngine;

public class CSTest_SM2 : MonoBehaviour
{
	public CSTest_SM2()
	{
	}

	private void Start()
	{
		if (this.obj_Sprite != null)
		{
			if (this.obj_Sprite_MG)
			{
				GameObject managerObject = UnityEngine.Object.Instantiate<GameObject>(this.obj_Sprite_MG, new UnityEngine.Vector3(0f, 0f, 0f), Quaternion.identity);
				if (managerObject != null)
				{
					SpriteManager spriteManager = managerObject.GetComponent<SpriteManager>();
					SpriteRoot spriteRoot = spriteManager.CreateSprite(this.obj_Sprite);
					if (spriteRoot != null)
					{
						PackedSprite packedSprite = spriteRoot.gameObject.GetComponent<PackedSprite>();
						packedSprite.SetDrawLayer(1);
					}
				}
			}
		}
		// Runs whether or not the manager block ran, and expects obj_Sprite_02 to carry a
		// PackedSprite.
		GameObject spriteObject = UnityEngine.Object.Instantiate<GameObject>(this.obj_Sprite_02, new UnityEngine.Vector3(0f, 0f, 0f), Quaternion.identity);
		PackedSprite animSprite = spriteObject.GetComponent<PackedSprite>();
		animSprite.PlayAnim(0);
	}

	[SerializeField]
	private GameObject obj_Sprite;

	[SerializeField]
	private GameObject obj_Sprite_MG;

	[SerializeField]
	private GameObject obj_Sprite_02;
}

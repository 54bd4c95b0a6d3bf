/*
 * Component storing an atlas name and a sprite name as public fields.
 */
using UnityEngine;

public class CSAtlasInfoCom : MonoBehaviour 
{
	public string	AtlasName;
	public string	SpriteName;
}

/*
 * Holds a serialized list of TextAssets on an object kept alive across scene loads, and lets
 * callers look up or swap assets by name.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSVDataAdaptor : MonoBehaviour 
{
	[SerializeField] private List<TextAsset> textAssetList = new List<TextAsset>();
	
	void Awake()
	{
		DontDestroyOnLoad(transform.gameObject);
	}
	
	public List<TextAsset> GetList()
	{
		return textAssetList;	
	}
	
	public TextAsset GetTextAsset(string name)
	{
		for(int i = 0 ; i < textAssetList.Count ; i ++ )
		{
			if (textAssetList[i] != null)
			{
				// Null slots are skipped and the first matching name wins.
				if(textAssetList[i].name.Equals(name))
				{
					return textAssetList[i];	
				}
			}
		}
		
		return null;
	}
	
	public void ChangeTextAsset(string txtName, TextAsset txtAsset)
	{
		for(int i = 0 ; i < textAssetList.Count ; i ++ )
		{
			// Every entry with that name is replaced, and a null asset leaves the slot null for
			// later lookups.
			if(textAssetList[i] != null && textAssetList[i].name.Equals(txtName))
			{
				textAssetList[i] = null;
				textAssetList[i] = txtAsset ;
			}
		}
	}
}

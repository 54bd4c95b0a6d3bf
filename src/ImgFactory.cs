/*
 * Loads a Texture2D by path through the ResourceMgr singleton's generic loader.
 */
using UnityEngine;


public class ImgFactory
{
	
	public static bool IsFromResource = false;
	
    public  static Texture2D LoadImage(string path) 
    {
		Texture2D tex = TSingleton<ResourceMgr>.Instance.OnLoad<Texture2D>(path);

		return tex;
    }
}

/*
 * Holds the name and level labels of a 2D UI element. OnCloseUI clears the id and both labels,
 * then asks CS2DAssetManager to close the game object by this object's name.
 */
using UnityEngine;

[AddComponentMenu("Scripts/UIManager2/CSG2_6")]
public class CSG2_6 : MonoBehaviour
{
	// Var
	private long					m_ID			= 0;
	private Transform				m_Trans 		= null;

	// Component
	private UILabel					m_Name			= null;
	private UILabel					m_Level			= null;

	private float					m_SaveFOV		= 0.0f;

	private void Awake()
	{
		m_Name		= UtilHelper.Find<UILabel>(this.transform, "g2_6_1_Name");
		m_Level		= UtilHelper.Find<UILabel>(this.transform, "g2_6_1_Level");
        

		m_SaveFOV	= 0.0f;
	}

	public void OnOpenUI()
	{
	}
	
	public void OnCloseUI()
	{
		m_ID		= 0;
		m_Name.text	= string.Empty;
		m_Level.text= string.Empty;
		
		TSingleton<CS2DAssetManager>.Instance.CloseGO(this.gameObject.name);
	}
}

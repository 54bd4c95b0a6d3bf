using UnityEngine;
using System.Collections;

/// <summary>
/// Cursor guide. The cursor moves from the c7_9_1_From marker to the c7_9_2_To marker twice, and
/// then the screen closes itself.
/// </summary>
public class CSC7_9 : UIManager2 {
	// 9,¹ø,Page_ÀÌµ¿ ±â´É »ç¿ë°¡ÀÌ´õ,MAN(¿Ï·á)
	/****************************************************************/
	// 1. c7_9_1_From: Instantiate ÁßÀÏ ¶§´Â ±×´ë·Î ³ÊµÎ¸é µÇ°í, ´Ù¸¥ À§Ä¡Ã³·³ ÀÌµ¿ ½ÃÅ°¶ó¸é Æ÷ÁöÆÇ ¼­¹ö¿¡ µé¾î°¡¼­ ¼öÁ¤ÇÒ °Í (! Æ÷ÁöÆÇ À§Ä¡ x,y,z¸¸ ¼­¹ö¸Ó½Å »Ó. »çÀÌÁî´Â ¾à ¹İÀ¸·Î 23 ÁÙ¾îµê...)
	// 2. c7_9_2_To: Instantiate ÁßÀÏ ¶§´Â ±×´ë·Î ³ÊµÎ¸é µÇ°í, ´Ù¸¥ À§Ä¡Ã³·³ ÀÌµ¿ ½ÃÅ°¶ó¸é Æ÷ÁöÆÇ ¼­¹ö¿¡ µé¾î°¡¼­ ¼öÁ¤ÇÒ °Í (! Æ÷ÁöÆÇ À§Ä¡ x,y,z¸¸ ¼­¹ö¸Ó½Å »Ó. »çÀÌÁî´Â ¾à ¹İÀ¸·Î 23 ÁÙ¾îµê...)
	// 3. c7_9_3_Contents: °¡ÀÌµå ¹®±¸, InstantiateÇÑ ÈÄ Æ¯Á¤ Å¸ÀÌ¹Ö¿¡ ³ªÅ¸³ª µµ·Ï setActive(true) ¼³Á¤ 
	// 4. c7_9_3_1_Cursor: InstantiateÇÑ ÈÄ c7_9_1_From À§Ä¡¿¡ ¿Å°Ü³õÀ¸¸é µÊ
	// »ç¿ë¹æ¹ı: 
	// 1. Instantiate or activeTrue
	// 2. (if ½ÃÀÛÀ§Ä¡°¡ ³ÊÁïÀÌ´Â (0, 0, 0)ÀÌ 1ÇÈÅÏÀÌ ¾Æ´Ñ¸¥ À§Ä¡¸é) ½ÃÀÛÀ§Ä¡¸¦ Send
	// 3. (if ³¡³ª´Â À§Ä¡°¡ ³ÊÁïÀÌ´Â (0, 0, 0)ÀÌ 1ÇÈÅÏÀÌ ¾Æ´Ñ¸¥ À§Ä¡¸é) ³¡³ª´Â À§Ä¡¸¦ Send
	// 4. °¡ÀÌµå ÄÜÅÙÃ÷ ActGuide

	public CSC7_9()
	{
	}

	protected override void OnDestroy()
	{
		StopCoroutine("MoveCursor");
		Release();
	}

	public override void OnBackButton()
	{

	}

	protected override void InitUIManager()
	{
		base.InitUIManager ();
	}

	/// <summary>
	/// A missing marker gives zero, so the cursor would start at or move toward the local origin.
	/// </summary>
	Vector3 GetFromPos()
	{
		Vector3 vFromPos = Vector3.zero;
		GameObject goFrom = GetGameObject("c7_9_1_From");
		if(goFrom)
		{
			vFromPos = goFrom.transform.localPosition;
		}

		return vFromPos;
	}

	Vector3 GetToPos()
	{
		Vector3 vToPos = Vector3.zero;
		GameObject goTo = GetGameObject ("c7_9_2_To");
		if(goTo)
		{
			vToPos = goTo.transform.localPosition;
		}
		return vToPos;
	}


	/// <summary>
	/// Set the markers before calling ActGuide, because MoveCursor reads both positions once when
	/// it starts.
	/// </summary>
	public void SetFromObjPos(Vector3 from)
	{
		GameObject goFrom = GetGameObject ("c7_9_1_From");
		if(goFrom)
		{
			goFrom.transform.localPosition = from;
		}
	}

	public void SetToObjPos(Vector3 to)
	{
		GameObject goTo = GetGameObject ("c7_9_2_To");
		if(goTo)
		{
			goTo.transform.localPosition = to;
		}
	}

	public void ActGuide()
	{
		Vector3 vFromPos = GetFromPos();
		Vector3 vToPos = GetToPos();
		
		Transform tCursor = GetUIGameObject("c7_9_3_1_Cursor");
		tCursor.localPosition = vFromPos;

		GameObject goContents = GetGameObject("c7_9_3_Contents");
		if(goContents)
		{
			goContents.SetActive(true);
		}

		StartCoroutine ("MoveCursor");
	}

	IEnumerator MoveCursor() 
	{
		Vector3 vFromPos = GetFromPos();
		Vector3 vToPos = GetToPos();
		
		Transform tCursor = GetUIGameObject("c7_9_3_1_Cursor");
		tCursor.localPosition = vFromPos;

		// Each pass takes 0.5 seconds of waiting, then a 1.5 second ease-out move, then 0.1
		// seconds, so about 2.1 seconds per pass. Two passes come to about 4.2 seconds before the
		// screen closes.
		int nMaxCount = 2;
		int nCount = 0;
		WaitForSeconds waitForSeconds = new WaitForSeconds (0.5f);
		WaitForSeconds waitAFrame = new WaitForSeconds (0.1f);
		WaitForSeconds waitForMove = new WaitForSeconds (1.5f);
		
		while (nCount < nMaxCount) {
			tCursor.localPosition = vFromPos;
			yield return waitForSeconds;
			// The tween ends at the same moment as the 1.5 second wait. The next pass then snaps
			// the cursor back to the start.
			LeanTween.moveLocal (tCursor.gameObject, vToPos, 1.5f).setEase (LeanTweenType.easeOutQuad);
			nCount ++;
			yield return waitForMove;
			yield return waitAFrame;
		}
		TSingleton<UIPrefabManager>.Instance.UIDelete(name);
		yield return null;
	}
}

/*
 * A pooled battle-log label. It is parented under the left or right anchor of the g5_10 window,
 * floats to a target local Y and fades out near the end, then returns itself to its pool. SetPool
 * must be called before ActMove, because the move's completion pushes the object back into
 * mLogPool.
 */
using UnityEngine;

/// <summary>
/// 전술 로그 오브젝트
/// </summary>

public class CSG5_11 : CSPooledObject 
{
	public float MoveY;
	public float MoveTime;
	public float FadeTime;


	private CSObjectPool mLogPool;

	public CSG5_11() { }

	public void SetPool (CSObjectPool mPool)
	{
		mLogPool = mPool;
	}


	public void SetText(string strData)
	{
        UILabel label = UtilHelper.Find<UILabel>(this.transform, "g5_11_0_Widget/g5_11_0_1_Label");
        if (label)
        {
            label.text = strData;
        }
    }

	/// <summary>
	/// If the anchor object is not found, the label keeps its current parent and position.
	/// </summary>
	public void SetPositionLR(bool isLeft)
	{
		GameObject positionGo = null;
		if(isLeft)
		{
		positionGo = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("g5_10", "g5_10_1_Left");
		}
		else
		{
		positionGo = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("g5_10", "g5_10_2_Right");
		}

		if(positionGo == null)
		{
			return;
		}

		transform.SetParent(positionGo.transform);
		transform.localPosition = Vector3.zero;
	}

	public void ActMove()
	{
		// The tween's completion, not the fade, returns the object to the pool, so the lifetime
		// equals MoveTime.
		LeanTween.moveLocalY(this.gameObject, MoveY, MoveTime)
			.setOnComplete(()=>{
			mLogPool.PushObject(this.gameObject);
		});

		UIWidget uiWidget = UtilHelper.Find<UIWidget>(transform, "g5_11_0_Widget");
		if(uiWidget)
		{
			LeanTween.value(gameObject, (float value) =>
				{
					if(uiWidget.gameObject != null)
					{
						uiWidget.alpha = value;
					}
				}, 1.0f, 0.0f, FadeTime)
					.setDelay(MoveTime-FadeTime);
		}
	}

	/// <summary>
	/// Tweens are cancelled and alpha is restored to 1, so a reused object does not keep an old
	/// tween or stay invisible.
	/// </summary>
	public override void Reset ()
	{
		LeanTween.cancel(this.gameObject);

		UIWidget uiWidget = UtilHelper.Find<UIWidget>(transform, "g5_11_0_Widget");
		if(uiWidget)
		{
			uiWidget.alpha = 1.0f;
		}
	}
}

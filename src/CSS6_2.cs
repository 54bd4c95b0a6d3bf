
/// <summary>
/// A pooled floating label. SetData sets its text, places it at data.pos and tweens it by
/// data.move, while Reset cancels those tweens and restores full alpha for reuse.
/// </summary>
public class CSS6_2 : CSPooledObject
{
	public CSS6_2()
	{
	}

	public override void Reset()
	{
		LeanTween.cancel(base.gameObject);
		UILabel myLabel = UtilHelper.Find<UILabel>(base.transform, "s6_2_0_Label");
		if (myLabel)
		{
			myLabel.alpha = 1f;
		}
	}

	public void SetData(MsgData data)
	{
		UILabel myLabel = UtilHelper.Find<UILabel>(base.transform, "s6_2_0_Label");
		if (myLabel)
		{
			myLabel.text = data.text;
		}
		base.gameObject.transform.localPosition = data.pos;
		LeanTween.moveLocal(base.gameObject, data.pos + data.move, data.time).setDelay(data.delay);
		myLabel = UtilHelper.Find<UILabel>(base.transform, "s6_2_0_Label");
		if (myLabel)
		{
			// Fading starts data.time minus data.fadeTime after the call. For example, time 1 with
			// fadeTime 0.3 fades alpha from 1 to 0 between 0.7 s and 1.0 s.
			LeanTween.value(base.gameObject, delegate(float value)
			{
				if (myLabel.gameObject != null)
				{
					myLabel.alpha = value;
				}
			}, 1f, 0f, data.fadeTime).setDelay(data.time - data.fadeTime);
		}
	}
}

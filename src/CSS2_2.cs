/*
 * Shows a download progress popup. InitUI takes the popup off the UI stack and starts a looping
 * fill spinner and a percentage label. The label coroutine deletes the popup when the download
 * completes, and the cancel button posts a download-cancel system message.
 */
using UnityEngine;
using System.Collections;

public class CSS2_2 : UIManager2 {

    #region InheritedMethod
    protected override void OnDestroy()
    {
        Release();
        // Coroutines started by name have to be stopped by name.
        StopCoroutine("OnUpdateProgress");
        StopCoroutine("OnUpdateProgressLabel");
    }

    protected override void InitUIManager()
    {
        InitButtonHandler();
    }
    #endregion

    #region CustomMethod
    void InitButtonHandler()
    {
        EventButtonAdder("s2_2_1_0_0_BG", "OnClickCancelBtn");
    }

    void OnClickCancelBtn()
    {
        MsgSystem2.Instance.OnMessage("SYS_DOWNLOAD_CANCEL", 0, 0, null, null, null);
    }

    IEnumerator OnUpdateProgressLabel()
    {
        var labelObj = GetGameObject("s2_2_1_1_Label");
        var label = labelObj.GetComponent<UILabel>();
        var progressValue = 0f;
        label.text = "0%";
        var wait = new WaitForSeconds(0.5f);
        while (true)
        {
            // Polled every half second; for example, 30 of 120 downloaded gives 0.25 and shows
            // "25%".
            progressValue = TSingleton<CSBundleManager>.Instance.CurrentDownloadedSize / TSingleton<CSBundleManager>.Instance._totalSize;
            label.text = ((int)(progressValue * 100)) + "%";
            if(progressValue >= 1.0f)
            {
                break;
            }
            yield return wait;
        }
        // Waits one more frame after reaching 100 percent before the popup is deleted.
        yield return null;
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }

    IEnumerator OnUpdateProgress()
    {
        var sprObj = GetGameObject("s2_2_1_0_1_FG");
        var sprite = sprObj.GetComponent<UISprite>();
        float interval = 0.1f;
        sprite.fillAmount = 0f;
        sprite.invert = false;
        var wait = new WaitForSeconds(0.05f);
        while (true)
        {
            // Steps of 0.1 every 0.05 s fill the sprite in about ten steps. It then reverses
            // direction and flips invert, so the sprite empties from the other side.
            sprite.fillAmount += interval;
            if (sprite.fillAmount >= 1)
            {
                interval = -interval;
                sprite.invert = true;
            }
            else if (sprite.fillAmount <= 0)
            {
                interval = -interval;
                sprite.invert = false;
            }

            yield return wait;
        }
    }
    #endregion
    public void InitUI()
    {
        TSingleton<UIPrefabManager>.Instance.RemoveUIStack(this.name);
        StartCoroutine("OnUpdateProgress");
        StartCoroutine("OnUpdateProgressLabel");
    }
}

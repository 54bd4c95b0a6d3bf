/*
 * A popup photo viewer. InitUI fetches a list of photo IDs for one ID, shows the first photo in
 * the current slot and scales the window open. The left and right buttons and horizontal drags on
 * the background move a wrapping next index. Each move loads that photo into the next slot, places
 * the slot 1000 units off to one side and slides it to the centre. When the slide ends, the next
 * index becomes the current index and the current slot reloads, which also refreshes the "n/total"
 * label. Closing shrinks the window to zero and then deletes this UI by name.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSG50_1 : UIManager2
{
    /// <summary>
    /// Index of the photo shown in the current slot; it only changes when a slide finishes.
    /// </summary>
    private int                 mPhotoCurrentIndex          = 0;
    /// <summary>
    /// Index of the photo being slid in; the buttons and drags change it at once, so it can run
    /// ahead of mPhotoCurrentIndex during a slide.
    /// </summary>
    private int                 mPhotoNextIndex             = 0;
    private Texture             mCurrent                    = null;
    private Texture             mNext                       = null;

    /// <summary>
    /// Empty until InitUI replaces it, so every navigation path does nothing before then because
    /// each needs more than one entry.
    /// </summary>
    private List<long>          mPhotoList                  = new List<long>();


    public CSG50_1()
    {
    }
    
    protected override void OnDestroy()
    {
        Release();
        
        // Cancels tweens on this object through CSUtilManager as part of teardown, after Release.
        TSingleton<CSUtilManager>.Instance.CancelLeanTween(this.gameObject, true);
    }

    // ------------------------------------------------------------------------------------------------
    public override void OnBackButton()
    {
        // Back is ignored while CSUtilManager reports this object as tweening, so a close cannot
        // start in the middle of a slide or open.
        if (TSingleton<CSUtilManager>.Instance.IsTweening(this.gameObject, true) == true)
        {
            return;
        }
        
        ActClose();
    }
    // ------------------------------------------------------------------------------------------------
    protected override void InitUIManager()
    {
        base.InitUIManager();
        
        // The index label's text is supplied by Onxxx_IndexLabel and is rebuilt each time
        // SetCurrentImage sends its update message.
        SpecialControlHandler.Add("g50_1_1_2_3_Label",      new ProcessSpecialControlFn(Onxxx_IndexLabel));
        
        this.InitButtonHandler();
        this.InitDragHandler();
    }
    // ------------------------------------------------------------------------------------------------
    private void InitButtonHandler()
    {
        EventButtonAdder("g50_1_1_2_0_Close",   "OnBackButton");
        // Tapping the background fades the overlay in or out instead of closing the window.
        EventButtonAdder("g50_1_1_0_BG",        "OnclickOverlay");
        EventButtonAdder("g50_1_1_2_1_Left",    "OnClickLeft");
        EventButtonAdder("g50_1_1_2_2_Right",   "OnClickRight");
    }

    // ------------------------------------------------------------------------------------------------
    private void InitDragHandler()
    {
        GameObject go = GetGameObject("g50_1_1_0_BG");
        if(go != null)
        {
            // The end of a drag on the same background object is routed to OnDragEndBG by name.
            TSingleton<CSInputHandler>.Instance.AddEvent(0, go, "OnDragEndBG", CSEnum.INPUT.EVENT_TYPE.DRAG_ENDED, this);
        }
    }

    // ------------------------------------------------------------------------------------------------
    private void OnclickOverlay()
    {
        ActOverlay();
    }

    // ------------------------------------------------------------------------------------------------
    private void OnClickLeft()
    {
        if (TSingleton<CSUtilManager>.Instance.IsTweening(this.gameObject, true) == true)
        {
            return;
        }
        
        int count = mPhotoList.Count;
        // A single photo gives no navigation. Stepping left wraps around: with 3 photos, index 0
        // becomes 2.
        if(count > 1)
        {
            if(mPhotoNextIndex > 0)
            {
                mPhotoNextIndex --;
            }
            else
            {
                mPhotoNextIndex = count-1;
            }
            ActLeftImageOpen();
        }
    }

    // ------------------------------------------------------------------------------------------------
    private void OnClickRight()
    {
        if (TSingleton<CSUtilManager>.Instance.IsTweening(this.gameObject, true) == true)
        {
            return;
        }
        
        int count = mPhotoList.Count;
        if(count > 1)
        {
            // Stepping right wraps the other way: with 3 photos, index 2 becomes 0.
            if(mPhotoNextIndex < count-1)
            {
                mPhotoNextIndex ++;
            }
            else
            {
                mPhotoNextIndex = 0;
            }
            ActRightImageOpen();
        }
    }

    // ------------------------------------------------------------------------------------------------
    private void OnDragEndBG(GameObject a_GO, long keyValue)
    {
        if (TSingleton<CSUtilManager>.Instance.IsTweening(this.gameObject, true) == true)
        {
            return;
        }
        
        // There is no touch data to read a drag direction from, so nothing happens.
        if (UICamera.currentTouch == null)
        {
            return;
        }
        
        int count = mPhotoList.Count;
        if(count > 1)
        {
            // The total horizontal drag picks the direction. A positive value (drag to the right)
            // goes to the previous photo like the left button, a negative value goes to the next
            // photo, and exactly zero does nothing.
            float deltaX = UICamera.currentTouch.totalDelta.x;
            if(deltaX > 0.0f)
            {
                if(mPhotoNextIndex > 0)
                {
                    mPhotoNextIndex --;
                }
                else
                {
                    mPhotoNextIndex = count-1;
                }
                ActLeftImageOpen();
            }
            else if(deltaX < 0.0f)
            {
                if(count > 1)
                {
                    if(mPhotoNextIndex < count-1)
                    {
                        mPhotoNextIndex ++;
                    }
                    else
                    {
                        mPhotoNextIndex = 0;
                    }
                    ActRightImageOpen();
                }
            }
        }
    }

    // ------------------------------------------------------------------------------------------------
    private string Onxxx_IndexLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        
        string result = string.Empty;
        if(mPhotoList.Count > 0)
        {
            // Shown one-based: current index 1 of 4 photos gives "2/4". An empty list gives an
            // empty label.
            result = (mPhotoCurrentIndex+1) + "/" + mPhotoList.Count;
        }
        return result;
    }

    // ------------------------------------------------------------------------------------------------
    private void SetCurrentImage()
    {
        // Stops an out-of-range index, including any index on an empty list, from reaching the
        // list lookup.
        if(mPhotoList.Count <= mPhotoCurrentIndex)
        {
            return;
        }
        
        long cmdTID = mPhotoList[mPhotoCurrentIndex];
        // The photo ID is turned into a resource path, and the texture is loaded from that path.
        string path = CSCMDBasicInfo.Instance.GetCMDPhotoPath(cmdTID);
        mCurrent = TSingleton<ResourceMgr>.Instance.OnLoad<Texture>(path);

        GameObject go = GetGameObject("g50_1_1_1_0_Current");
        if(go)
        {
            UITexture uiTexture = go.GetComponent<UITexture>();
            if(uiTexture)
            {
                uiTexture.mainTexture = mCurrent;
            }
        }
        
        // 인덱스 라벨 갱신
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g50_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g50_1_1_2_3_Label");
    }
    
    // ------------------------------------------------------------------------------------------------
    private void SetNextImage()
    {
        // Same range guard as SetCurrentImage, applied to the pending index.
        if(mPhotoList.Count <= mPhotoNextIndex)
        {
            return;
        }
        
        long cmdTID = mPhotoList[mPhotoNextIndex];
        string path = CSCMDBasicInfo.Instance.GetCMDPhotoPath(cmdTID);
        mNext = TSingleton<ResourceMgr>.Instance.OnLoad<Texture>(path);

        GameObject go = GetGameObject("g50_1_1_1_1_Next");
        if(go)
        {
            UITexture uiTexture = go.GetComponent<UITexture>();
            if(uiTexture)
            {
                uiTexture.mainTexture = mNext;
            }
        }
    }

    // ------------------------------------------------------------------------------------------------
    private void ActOverlay()
    {
        GameObject go = GetGameObject("g50_1_1_2_Overlay");
        // Toggles the overlay by fading its alpha from the current value to one minus that value
        // over 0.3 s. For example 1 goes to 0, 0 goes to 1 and 0.3 goes to 0.7. Taps during a fade
        // are ignored.
        if(go && LeanTween.isTweening(go) == false)
        {
            UIWidget widget = go.GetComponent<UIWidget>();
            if(widget != null)
            {
                float startAlpha = widget.alpha;
                LeanTween.value(go, (float value) => {
                    if(widget != null)
                    {
                        widget.alpha = value;
                    }
                }, startAlpha, 1.0f - startAlpha, 0.3f);
            }
        }
    }
    
    // ------------------------------------------------------------------------------------------------
    private void ActLeftImageOpen()
    {
        // Returns early when there is no real step, that is, when the target photo is already the
        // one shown.
        if(mPhotoCurrentIndex == mPhotoNextIndex)
        {
            return;
        }
            
        Vector3 position = Vector3.zero;
        // The next slot starts 1000 units to the left so the new photo slides in from that side.
        // Its texture is set before the motion begins.
        position.x = -1000.0f;
            
        GameObject nextObj = GetGameObject("g50_1_1_1_1_Next");
        if(nextObj)
        {
            nextObj.transform.localPosition = position;
            SetNextImage();
            
            // The slide only starts if the next slot is not already moving.
            if (LeanTween.isTweening(nextObj) == false)
            {
                float time = 0.5f;
                LeanTweenType tweenType = LeanTweenType.easeOutExpo;
                
                LeanTween.moveLocal(nextObj, Vector3.zero, time).setEase(tweenType).setOnComplete(() => {
                    nextObj.transform.localPosition = Vector3.zero;
                    
                    // The current index is committed only when the slide completes. Only then do
                    // the current slot and the label show the new photo, and the next slot ends up
                    // resting at the centre.
                    mPhotoCurrentIndex = mPhotoNextIndex;
                    SetCurrentImage();
                });
            }
        }
    }
    
    // ------------------------------------------------------------------------------------------------
    private void ActRightImageOpen()
    {
        if(mPhotoCurrentIndex == mPhotoNextIndex)
        {
            return;
        }
            
        Vector3 position = Vector3.zero;
        // Mirror of ActLeftImageOpen: here the next slot starts 1000 units to the right.
        position.x = 1000.0f;
            
        GameObject nextObj = GetGameObject("g50_1_1_1_1_Next");
        if(nextObj)
        {
            nextObj.transform.localPosition = position;
            SetNextImage();
            
            if (LeanTween.isTweening(nextObj) == false)
            {
                float time = 0.5f;
                LeanTweenType tweenType = LeanTweenType.easeOutExpo;
                
                LeanTween.moveLocal(nextObj, Vector3.zero, time).setEase(tweenType).setOnComplete(() => {
                    nextObj.transform.localPosition = Vector3.zero;
                    
                    mPhotoCurrentIndex = mPhotoNextIndex;
                    SetCurrentImage();
                });
            }
        }
    }
    
    // ------------------------------------------------------------------------------------------------
    private void ActOpen()
    {
        GameObject go = GetGameObject("g50_1_1_Window");
        if(go && LeanTween.isTweening(go) == false)
        {
            float time = 0.5f;
            LeanTweenType tweenType = LeanTweenType.easeInExpo;
            
            // The window is forced to zero scale first so it always grows from nothing to full
            // size over 0.5 s.
            go.transform.localScale = Vector3.zero;
            LeanTween.scale(go, Vector3.one, time).setEase(tweenType);
        }
    }
    
    // ------------------------------------------------------------------------------------------------
    private void ActClose()
    {
        GameObject go = GetGameObject("g50_1_1_Window");
        if(go && LeanTween.isTweening(go) == false)
        {
            float time = 0.5f;
            LeanTweenType tweenType = LeanTweenType.easeInExpo;
            // The UI is deleted only after the shrink finishes. A second close during the shrink
            // is skipped by the isTweening check.
            LeanTween.scale(go, Vector3.zero, time).setEase(tweenType).setOnComplete(() => {
                TSingleton<UIPrefabManager>.Instance.UIDelete(this.name);
            });
        }
    }

    // ------------------------------------------------------------------------------------------------
    public void InitUI(long cmdTID)
    {
        // Replaces the photo list and keeps the current index as it is, which is 0 on a fresh
        // instance. SetCurrentImage then shows that photo, or does nothing if the list is too
        // short, before the window opens.
        mPhotoList = CSCMDBasicInfo.Instance.GetCMDPhotoList_ByTID(cmdTID);
        SetCurrentImage();
        
        ActOpen();
    }
}

/*
 * Runs a gesture puzzle on four tracked objects. Each frame it raycasts the first touch through
 * the 2D UI camera and remembers which tracked object was touched first and where. It marks that
 * object done once the touch moves to the opposite side of the object's centre. The done flags
 * live in mTriggerDic, which InitUIManager fills, so InitUIManager must run before Update can make
 * progress. When all four flags are set, mIsAllOn stops Update for good, and the code either
 * forces the intro scene onward or deletes this popup and its parent popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSHiddenManager : UIManager2
{
    #region Inherited Method
    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        mButtonA = GetGameObject("0007_0_A");
        mButtonB = GetGameObject("0007_1_B");
        mButtonC = GetGameObject("0007_2_C");
        mButtonD = GetGameObject("0007_3_D");

        mTriggerDic[mButtonA] = false;
        mTriggerDic[mButtonB] = false;
        mTriggerDic[mButtonC] = false;
        mTriggerDic[mButtonD] = false;
    }
    #endregion

    #region custom method
    protected void InitButtonHandler()
    {
        EventButtonAdder("0006_Info_1_2_1_SubmitBtn", "OnClick_SubmitBtn");
        EventButtonAdder("0006_Info_2_Popup_4_Btn", "OnClick_RequestBtn");
        EventButtonAdder("0006_Info_2_Popup_3_Btn", "OnClick_ExitBtn");
    }
    #endregion

    public void Update()
    {
        if (mIsAllOn) return;

        // With no touch, touchPos stays at the screen origin, and if the ray misses, worldPos
        // stays zero for this frame.
        Vector3 touchPos = Vector3.zero;
        if (Input.touchCount > 0)
        {
            Touch t = Input.GetTouch(0);
            touchPos.x = t.position.x;
            touchPos.y = t.position.y;
        }
        Vector3 worldPos = Vector3.zero;
        Ray ray =
        TSingleton<CS2DAssetManager>.Instance.UICamera2D.ScreenPointToRay(touchPos);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit))
        {
            if (mHitObj == hit.collider.gameObject)
            {
                worldPos =
                TSingleton<CS2DAssetManager>.Instance.UICamera2D.ScreenToWorldPoint(touchPos);
            }
            else if (mTriggerDic.ContainsKey(hit.collider.gameObject))
            {
                // A newly touched tracked object records the first touch and the object's centre;
                // worldPos equals the first touch, so the dot product below is 1 on this frame.
                mHitObj = hit.collider.gameObject;
                mFirstTouchPos = TSingleton<CS2DAssetManager>.Instance.UICamera2D.ScreenToWorldPoint(touchPos);
                worldPos = mFirstTouchPos;
                mSelectedCenterPos = mHitObj.transform.position;
            }
            else if (mHitObj)
            {
                mHitObj = null;
            }
        }

        if (mHitObj && mTriggerDic.ContainsKey(mHitObj) && !mTriggerDic[mHitObj])
        {
            // v1 and v2 are unit directions from the centre to the first touch and to the current
            // touch; their dot product is the cosine of the angle between them, not an angle in
            // radians.
            var v1 = (mFirstTouchPos - mSelectedCenterPos).normalized;
            var v2 = (worldPos - mSelectedCenterPos).normalized;
            float radian = Vector3.Dot(v1, v2);
            var dirVec = worldPos - mSelectedCenterPos;
            var length = dirVec.magnitude;
            // A touch within 0.15 world units of the centre drops the selection, so a drag that
            // starts near the centre or passes through it is cancelled.
            if (length <= 0.15f)
            {
                mHitObj = null;
                return;
            }

            // A value below -0.9 means the two directions are more than about 154 degrees apart.
            // For example, a first touch at centre+(0.3,0) and a current touch at
            // centre+(-0.3,0.05) give v2≈(-0.986,0.164), a dot of about -0.986 and a length of
            // about 0.30, so the object is marked done.
            if (radian < -0.9f)
            {
                mTriggerDic[mHitObj] = true;
            }
        }

        if (CheckAllTrigger())
        {
            mIsAllOn = true;
            if (TSingleton<CSSceneManager>.Instance.eCurrentScene == eGameScene.INTRO)
            {
                var intro = (IntroScene)TSingleton<CSSceneManager>.Instance.GetScene(eGameScene.INTRO);
                intro.ForcedProcess();
            }
            else
            {
                TSingleton<UIPrefabManager>.Instance.UIDelete("Internal/UI/2D/0004_popup");
                TSingleton<UIPrefabManager>.Instance.UIDelete("Internal/UI/2D/0007_Hidden");
            }
        }
    }

    /// <summary>
    /// Returns true only when every flag is true; with an empty dictionary it also returns true.
    /// </summary>
    private bool CheckAllTrigger()
    {
        bool ret = true;
        List<bool> values = new List<bool>(mTriggerDic.Values);
        for (int i = 0; i < values.Count; ++i)
        {
            if (!values[i])
            {
                ret = false;
                break;
            }
        }

        return ret;
    }

    private GameObject mButtonA;
    private GameObject mButtonB;
    private GameObject mButtonC;
    private GameObject mButtonD;

    private GameObject mHitObj;

    private Dictionary<GameObject, bool> mTriggerDic = new Dictionary<GameObject, bool>();

    private Vector3 mSelectedCenterPos;
    private Vector3 mFirstTouchPos;

    private bool mIsAllOn = false;
}

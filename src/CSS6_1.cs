/*
 * Shows queued log messages one at a time, using a pool of 20 log objects built from a loaded
 * prefab. Init must run before PlayQueue, which starts a single update coroutine, and messages may
 * be added at any time. Reset tears down the pool and the prefab and stops the loop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CSS6_1 : UIManager2 {
    private bool isInit;
    CSObjectPool mLogPool = new CSObjectPool();
    GameObject mLogPrefab = null;
    bool mIsUpdate = false;
    Queue<MsgData> mMsgQueue = new Queue<MsgData>();
    float mQueueInterval = 0.5f;

    #region Inherited Method
    protected override void OnDestroy()
    {
        Release();
        Reset();
    }
    #endregion

    #region Custom Method
    public void Init()
    {
        if(!isInit)
        {
            mLogPrefab = TSingleton<CS2DAssetManager>.Instance.OpenGO("s6_2");
            mLogPrefab.SetActive(false);
            var pTransform = UtilHelper.Find<Transform>(transform, "s6_1_0_Pool");
            mLogPool.Init(20, mLogPrefab, pTransform);
            isInit = true;
        }
    }

    public void Reset()
    {
        if (isInit)
        {
            mLogPool.Reset();
            TSingleton<CS2DAssetManager>.Instance.DestroyGO(mLogPrefab);
            mLogPrefab = null;
            mIsUpdate = false;
            StopCoroutine("OnUpdateQueue");
            isInit = false;
        }
    }

    public void SetInterval(float interval)
    {
        mQueueInterval = interval;
    }

    public void AddMsg(MsgData data)
    {
        mMsgQueue.Enqueue(data);
    }

    public void PlayQueue()
    {
        if (!isInit) return;

        if (!mIsUpdate)
        {
            mIsUpdate = true;
            StartCoroutine("OnUpdateQueue");
        }
    }

    IEnumerator OnUpdateQueue()
    {
        // delayTime starts at the interval, so the first message shows on the first frame and
        // later ones follow one per interval. Time spent with an empty queue is not counted, so a
        // message added later waits a full interval.
        float delayTime = mQueueInterval;
        while (mIsUpdate)
        {
            if (mMsgQueue.Count > 0)
            {
                delayTime += Time.deltaTime;
                if (delayTime > mQueueInterval)
                {
                    delayTime = 0f;
                    var msgInfo = mMsgQueue.Dequeue();
                    var obj = mLogPool.PopObject();
                    var comp = obj.GetComponent<CSS6_2>();
                    comp.SetData(msgInfo);
                    StartCoroutine(PushObjectDelayed(obj, msgInfo));
                }
            }
            else
            {
                // The loop ends only once the queue is empty and every shown object has gone back
                // to the pool.
                if (mLogPool.GetActiveCount() == 0)
                {
                    mIsUpdate = false;
                }
            }

            yield return null;
        }
    }

    /// <summary>
    /// Each object stays visible for its message's own time value before it returns to the pool.
    /// </summary>
    IEnumerator PushObjectDelayed(GameObject obj,MsgData data)
    {
        yield return new WaitForSeconds(data.time);
        mLogPool.PushObject(obj);
    }
    #endregion
}

/*
 * Runs a loading screen between OnStart and OnEnded. While loading, up to three coroutines run: a
 * ping-pong fill animation on the progress sprite, an optional cross-fading slideshow of randomly
 * ordered background images, and optional rotating tips from the MessageSystem table. IsOnTip and
 * IsOnRandomImage must be set before OnStart, which reads them once and ignores repeat calls while
 * IsOnLoading is true. OnEnded stops every coroutine, resets the flags and sprite, and releases
 * the UI depth slot opened in OnStart.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LanvoTra;

public class CSLoadingProgressBar : CSLoadingBase
{
    private UISprite _Background;
    private UISprite _BackgroundSub;

    private UISprite m_ProgressBG;
    private UISprite m_ProgressFG;


    private UITexture _BGTexture;
    private UITexture _BGSubTexture;

    private UILabel _TipLabel;
	private GameObject _TipObj;

	private float _ImageSpeed = 2.0f;
	private float _DelayTimer = 0.5f;

	public bool IsOnRandomImage { get; set; }
	public bool IsOnTip { get; set; }
	private int m_MaxBGCount = 3;

	public bool IsOnLoading { get; set; }


    void Awake()
    {
        // Children are found by fixed hierarchy paths under this transform; Awake then hides the
        // whole GameObject through ImageActive(false).
        m_ProgressBG = UtilHelper.Find<UISprite>(this.transform, "0000_7_Progress/0000_7_0_BG");
        m_ProgressFG = UtilHelper.Find<UISprite>(this.transform, "0000_7_Progress/0000_7_1_FG");

        _BGTexture = UtilHelper.Find<UITexture>(this.transform, "0000_5_Image/0000_5_0_FG");
        _BGSubTexture = UtilHelper.Find<UITexture>(this.transform, "0000_5_Image/0000_5_1_BG");
        _TipLabel = UtilHelper.Find<UILabel>(this.transform, "0000_6_Tip/0006_1_TipLabel");
        _TipObj = UtilHelper.Find<Transform>(this.transform, "0000_6_Tip").gameObject;

        OnReset();
        ImageActive(false);
    }

    protected override void OnReset()
    {
        base.OnReset();

        // Clears both feature flags, so callers must set them again before each OnStart.
        _TipObj.SetActive(false);
        IsOnRandomImage = false;
        IsOnTip = false;


        if (m_ProgressFG != null)
        {
            TSingleton<CSUtilManager>.Instance.SetUISprite(m_ProgressFG.gameObject, "Common_1045");
            m_ProgressFG.fillAmount = 0.0f;
            // A Y rotation of 180 mirrors the sprite so the fill grows from the opposite side;
            // OnUpdate switches between 0 and 180 at each end of the sweep.
            m_ProgressFG.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
        }

    }

    public override void OnStart()
    {
        base.OnStart();

        if (IsOnLoading == true)
        {
            return;
        }

        IsOnLoading = true;

        if (IsOnTip == true)
        {
			_TipObj.SetActive(true);
			// Coroutines are started by name; StopAllCoroutines in OnEnded ends them.
			StartCoroutine("RandomChangeTip");
            // Tips select the localized image folder with 15 pictures, and no tips select the
            // shared folder with 7. RandomChangeBG reads m_MaxBGCount when it starts, so the count
            // must be set before that coroutine is launched below.
            m_MaxBGCount = 15;
        }
        else
        {
        	m_MaxBGCount = 7;
        }

        if (IsOnRandomImage == true)
        {
	        StartCoroutine("RandomChangeBG");
        }

        StartCoroutine("OnUpdate");
        TSingleton<CSUIDepthManager>.Instance.OpenUIDepth(this.gameObject);        
    }

    public override void OnEnded()
    {
        base.OnEnded();

        StopAllCoroutines();
        StopCoroutine("OnUpdate");

        OnReset();


        TSingleton<CSUIDepthManager>.Instance.CloseUIDepth(this.gameObject);
        this.IsOnLoading = false;

        if (CSUtils.IsDebug())
        {
            Debug.Log("OnEnded");
        }
    }

    public override void SetBackground(string a_Name)
    {
        base.SetBackground(a_Name);

        if (_BGTexture)
        {
            // Resources.Load returns null for a path it cannot find, which leaves the texture
            // empty.
            _BGTexture.mainTexture = Resources.Load<Texture>(a_Name);
        }
    }

    public override void OnFadeStart()
    {
        base.OnFadeStart();
        StartCoroutine("FadeStartCoroutine");
    }
    public override void OnFadeEnded()
    {
        base.OnFadeEnded();
        StartCoroutine("FadeEndedCoroutine");        
    }

    private void ImageActive(bool a_IsActive)
    {
        gameObject.SetActive(a_IsActive);
    }

    private void SetFadeImage(GameObject a_GO, float a_Duration, float a_Alpha)
    {
        TweenAlpha.Begin(a_GO, a_Duration, a_Alpha);
    }

    IEnumerator OnUpdate()
    {
        if (m_ProgressFG != null)
        {
            // The fill moves 0.125 every 0.05 s, so an empty-to-full sweep takes 8 steps, about
            // 0.4 s. Reaching 1 makes the step negative and unmirrors the sprite; reaching 0 makes
            // it positive again and mirrors it.
            float rotateY = 180.0f;
            float interval = 0.125f;

            while (true)
            {
                m_ProgressFG.fillAmount += interval;
                yield return new WaitForSeconds(0.05f);

                if (m_ProgressFG.fillAmount >= 1.0f)
                {
                    rotateY = 0.0f;
                    interval = -interval;
                    m_ProgressFG.transform.localRotation = Quaternion.Euler(0f, rotateY, 0f);
                }
                else if (m_ProgressFG.fillAmount <= 0.0f)
                {
                    rotateY = 180.0f;
                    interval = -interval;
                    m_ProgressFG.transform.localRotation = Quaternion.Euler(0f, rotateY, 0f);
                }
            }
        }
    }

    IEnumerator RandomChangeBG()
    {
		// Images appear in a shuffled order of indices 0 to m_MaxBGCount-1. File names are
		// numbered from 01, so index 4 loads the file ending in "_05".
		int[] randomIndex = GetRandomIndexList(m_MaxBGCount);
        
        int i = 0;
        while (true)
        {
            UITexture backBuffer1, backBuffer2;

            // The two textures swap roles on each step: backBuffer1 receives the new image and
            // fades in to full alpha, while backBuffer2 fades out over one second.
            if (i % 2 == 0)
            {
                backBuffer1 = _BGTexture;
                backBuffer2 = _BGSubTexture;
            }
            else
            {
                backBuffer1 = _BGSubTexture;
                backBuffer2 = _BGTexture;
            }

			string language = string.Empty;
        	string preStr = string.Empty;

        	if (IsOnTip == true)
        	{
        		// localize
        		language = GlobalConfig.Instance.MyLanguageArea.ToString();
        		preStr = "External/UI/Image/Localize/" + language + "/Loading/Loading_";
        	}
        	else
        	{
        		// 공통
        		preStr = "Internal/UI/Image/Webtoon/Loading_";
        	}

            // From the second step of a round, the outgoing texture is reloaded with the previous
            // image so the fade-out shows it; on step 0 it keeps whatever it already held.
            if (i < randomIndex.Length && i > 0)
            {
                int preIndex = randomIndex[i - 1];
                string preName = string.Format("{0:D2}", (preIndex + 1));
                backBuffer2.mainTexture = TSingleton<ResourceMgr>.Instance.OnLoad<Texture>(preStr + preName);
            }

            int index = randomIndex[i];
            string strIndex = string.Format("{0:D2}", (index+1));
            backBuffer1.mainTexture = TSingleton<ResourceMgr>.Instance.OnLoad<Texture>(preStr + strIndex);
            
            SetFadeImage(backBuffer2.gameObject, 1f, 0f);
            SetFadeImage(backBuffer1.gameObject, 1f, 1f);
            
            i++;
            // After a full pass the order is reshuffled, so a new round can begin with the image
            // that just ended the last one.
            if (i >= randomIndex.Length)
            {
                randomIndex = GetRandomIndexList(m_MaxBGCount);
                i = 0;
            }
            // 2.0 × 5 gives 10 seconds per image.
            yield return new WaitForSeconds(_ImageSpeed * 5.0f);
        }
    }

    IEnumerator RandomChangeTip()
    {
		List<string> tipList = GetTipList();
		// Tip keys are shuffled the same way, and each key resolves to text through the
		// MESGS_DESC_CONTENTS column.
		int[] randomIndex = GetRandomIndexList(tipList.Count);
        
        int i = 0;
        while (true)
        {
        	int index = randomIndex[i];
        
        	string keyValue = tipList[index];
        	
			string tipStr = CSVDataParser.Instance.GetKoreanName("MessageSystem", "MESGS_DESC_CONTENTS", keyValue);
			_TipLabel.text = tipStr;

			i++;
			if (i >= randomIndex.Length)
			{
				i = 0;
				randomIndex = GetRandomIndexList(tipList.Count);
			}
        	
            if (CSUtils.IsDebug()) 
            {
	            Debug.Log(tipStr);
         	}
            // Tips change every 5 seconds, twice for each background image.
            yield return new WaitForSeconds(5.0f);
        }
    }

	List<string> GetTipList()
	{
		CSVStream tipDataTB = CSVDataParser.Instance.GetCSVTable("MessageSystem");
		List<string> tipList = new List<string>();
		if (tipDataTB != null)
		{
			// Keeps the keys of rows whose MESGS_TYPE is the string "10"; a missing table gives an
			// empty list.
			List<string> keyList = tipDataTB.GetKeyList();
			int listCount = keyList.Count;
			for (int i = 0; i < listCount; i++)
			{
				string key = keyList[i];
				string type = tipDataTB.GetStringData(key, "MESGS_TYPE");
				if (type == "10")
				{
					tipList.Add(key);
				}
			}
		}
		
		return tipList;
	}

	/// <summary>
	/// Fills slots with 0 to length-1 and swaps each slot with a random one. The int overload of
	/// Random.Range excludes its upper bound, so randValue stays a valid index. For length 3 a
	/// result might be [2, 0, 1].
	/// </summary>
	int[] GetRandomIndexList(int length)
	{
		int[] randomIndex = new int[length];

		// init
		for (int i = 0; i < length; i++)
		{
			randomIndex[i] = i;
		}

		// shuffle
		for (int i = 0; i < length; i++)
		{
			int randValue = Random.Range(0, length);
			
			int temp = randomIndex[i];
			randomIndex[i] = randomIndex[randValue];
			randomIndex[randValue] = temp;
		}
		
		return randomIndex;
	}
}

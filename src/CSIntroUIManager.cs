/*
 * Picks a random login background when the object wakes. It finds the highest two-digit texture
 * index that loads, draws a number from 1 up to that index, and assigns the matching texture to
 * the background widget.
 */
using UnityEngine;

public class CSIntroUIManager : MonoBehaviour
{
    private GameObject _textureObj;
    private bool _isInit = false;

    private string _bgNamePrefix = string.Empty;

    private void Awake()
    {
        _bgNamePrefix = "Internal/UI/Image/LoginBG/LoginBG_";
        _textureObj = UtilHelper.Find<Transform>(transform, "0001_0_BG").gameObject;
        InitBG();
    }

    private void OnDestroy()
    {

    }

    /// <summary>
    /// Probes indices 99, 98 and downward until a texture loads, so at least one such texture must
    /// exist. Random.Range with ints excludes its upper bound, hence maxIndex+1: if 07 is the
    /// highest index, results run from 1 to 7.
    /// </summary>
    private int GetRandomIndex()
    {
        int maxIndex = 99;

        string index = string.Format("{0:D2}", maxIndex);

        Texture t = Resources.Load<Texture>(_bgNamePrefix + index);
        while (t == null)
        {
            maxIndex--;
            index = string.Format("{0:D2}", maxIndex);
            t = Resources.Load<Texture>(_bgNamePrefix + index);
        }
        maxIndex = UnityEngine.Random.Range(1, maxIndex+1);
        return maxIndex;
    }

    private void InitBG()
    {
        if (_textureObj == null)
            return;

        int resultIndex = GetRandomIndex();
        string index = string.Format("{0:D2}", resultIndex);

        Texture t = Resources.Load<Texture>(_bgNamePrefix + index);
        // A gap in the numbering gives null here, and the background is left as it was.
        if (t != null)
        {
            UITexture uit = _textureObj.GetComponent<UITexture>();

            if (uit != null)
            {
                uit.mainTexture = t;
            }
        }
        Debug.Log("RandomIndex : " + resultIndex.ToString());
    }

}

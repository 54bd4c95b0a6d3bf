/*
 * On start, resizes this object's PackedSprite, if it has one, by the current resolution ratio,
 * using the same factor on both axes.
 */
using UnityEngine;

public class GuildBuildingScaler : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        PackedSprite p_packedSprite = GetComponent<PackedSprite>();
        if (p_packedSprite)
        {
            float ratio = TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent();
            p_packedSprite.ReSizeForResolution(ratio, ratio, false);
        }
    }	
}

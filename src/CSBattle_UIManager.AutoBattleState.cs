/*
 * Declares the four auto-battle modes of the battle UI manager. It also holds a helper that shows
 * or hides a named child sprite by setting a white tint with a chosen alpha.
 */
using UnityEngine;

public partial class CSBattle_UIManager : UIManager2
{
    public enum AUTO_BATTLE_STATE
    {
        CONTROL = 0,
        AUTO_ACTIVE = 1,
        AUTO_DISABLE = 2,
        CONTROL_DISABLE = 3,
    }

    /// <summary>
    /// When a_State is false the alpha is forced to 0 whatever a_Alpha is, and a missing child or a
    /// child without a UISprite is ignored.
    /// </summary>
    void SetSpriteAlphaState(GameObject a_GO, string a_strName, bool a_State, float a_Alpha = 0.5f)
    {
        Transform target = UtilHelper.Find<Transform>(a_GO, a_strName);

        if (target != null)
        {
            UISprite nguiTweenSprite = target.gameObject.GetComponent<UISprite>();
            if (nguiTweenSprite != null)
            {
                if (a_State)
                {
                    // Writing the full color resets the RGB tint to white, so any earlier tint on
                    // the sprite is lost, not just its alpha.
                    nguiTweenSprite.color = new UnityEngine.Color(1.0f, 1.0f, 1.0f, a_Alpha);
                }
                else
                {
                    nguiTweenSprite.color = new UnityEngine.Color(1.0f, 1.0f, 1.0f, 0.0f);
                }
            }
        }
    }
}

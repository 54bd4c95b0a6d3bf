/*
 * Drives a character's on-screen look through a PackedSprite that Awake finds on the same
 * GameObject, implementing the CSCharacterObjectInfo hooks for animation, tint, facing and
 * attached markers. Each method works on that cached sprite, and most of them return early when it
 * is missing. Anchor and scale changes also touch a BoxCollider on the same object when one
 * exists. Death is shown by ShowDeadEffect, which starts a coroutine by name that OnDestroy then
 * stops by the same name.
 */
using System.Collections;
using UnityEngine;

public class CSObjectSprite : CSCharacterObjectInfo
{
    // 角色個體所使用到的資訊放在此處
    private PackedSprite _sprite = null;
    /// <summary>
    /// Null until Awake runs, and it stays null when the GameObject has no PackedSprite.
    /// </summary>
    public PackedSprite Sprite
    {
        get { return _sprite; }
    }
    
    /// <summary>
    /// Key handed to the particle manager when the death effect fires. It is read only after the
    /// delay, so it can be set at any time before then.
    /// </summary>
    public string DeadEffectKeyName
    {
        set; get;
    }

    void Awake()
    {
        _sprite = GetComponent<PackedSprite>();
    }

    void OnDestroy() 
	{ 
		Release();
        // Uses the string form because ShowDeadEffect starts the coroutine by name, and
        // StopCoroutine(string) only matches coroutines started that way.
        StopCoroutine("IEnumShowDeadEffect");
	}
    protected override void Release()
    {
        OnRelease();
    }


    public override CSCharacterObjectInfo.ObjectType GetObjectType()
    {
        return ObjectType.SPRITE;
    }

    public override void SetMaterialColor(Color color)
    {

        // Sets the color on the renderer's material. Nothing happens when the sprite, renderer or
        // material is missing.
        if (_sprite != null && _sprite.GetComponent<Renderer>() != null && _sprite.GetComponent<Renderer>().material != null)
        {
            _sprite.GetComponent<Renderer>().material.color = color;
        }
    }

    /// <summary>
    /// Restarts the animation from its beginning even if it is already playing. When the name is
    /// unknown it returns false and leaves the current animation running.
    /// </summary>
    public override bool PlayAnim(string aniName)
    {
        if (_sprite != null)
        {
            if (_sprite.GetAnim(aniName) != null)
            {
                _sprite.StopAnim();
                _sprite.PlayAnim(aniName);
                return true;
            }
        }
        return false;
    }

    public override bool PlayAnim(string aniName, float aniTime)
    {
        if (_sprite != null)
        {
            // Returns false without doing anything when this animation is already current, so
            // repeated calls don't reset it.
            if (_sprite.GetCurAnim() == null || _sprite.GetCurAnim().name != aniName)
            {
                // The stop comes before the existence check, so an unknown name halts the current
                // animation and still returns false.
                _sprite.StopAnim();
                if (_sprite.GetAnim(aniName) != null)
                {
                    // aniTime is stored as the animation's framerate, not as a duration.
                    _sprite.GetAnim(aniName).framerate = aniTime;
                    _sprite.PlayAnim(aniName);
                    return true;
                }
            }
        }
        return false;
    }

    public override void PlayAnimOnce(string aniName)
    {
        if (_sprite != null)
        {
            if (_sprite.GetCurAnim() == null || _sprite.GetCurAnim().name != aniName)
            {
                _sprite.StopAnim();
                if (_sprite.GetAnim(aniName) != null)
                {
                    // Once its run ends, the sprite switches to its default animation rather than
                    // holding the last frame.
                    _sprite.GetAnim(aniName).onAnimEnd = UVAnimation.ANIM_END_ACTION.Play_Default_Anim;
                    _sprite.GetAnim(aniName).loopCycles = 0;  // 動畫播放次數
                    _sprite.PlayAnim(aniName);
                }
            }
        }
    }

    public override void SetDirect(SGDirection direct)
    {
        if (_sprite == null)
            return;

        // Facing is set through the vertex winding order. Directions other than LEFT and RIGHT
        // leave the winding as it was.
        switch (direct)
        {
            case SGDirection.LEFT:
                {
                     _sprite.winding = SpriteRoot.WINDING_ORDER.CW;    // 順時針存放頂點
                }
                break;
            case SGDirection.RIGHT:
                {
                     _sprite.winding = SpriteRoot.WINDING_ORDER.CCW;  // 逆時針存放頂點
                }
                break;
            default:
                break;
        }
    }

    public override void FadeIn()
    {
        if (CSUtils.IsDebug())
            Debug.Log("FadeIn");
    }

    public override void FadeOut()
    {
        if (CSUtils.IsDebug())
            Debug.Log("FadeOut");
    }

    public override void RePositionAttachSprite()
    {
        bool bSel = false;
        // The result includes the root PackedSprite itself as well as every child that carries
        // one.
        Component[] container = _sprite.GetComponentsInChildren(typeof(PackedSprite));
        foreach (Component sprite in container)
        {
            PackedSprite sprite2 = (PackedSprite)sprite.GetComponent(typeof(PackedSprite));
            // Only the first child named Select or Oneself is moved; once bSel is set, later
            // matches are skipped.
            if (!bSel)
            {
                if( (sprite2.name == "Select") || (sprite2.name == "Oneself") )
                {
                    // A sprite anchored at bottom centre keeps the marker at -1. Any other anchor
                    // puts it at minus half the height, so a height of 100 gives -50.
                    float posY =  -1;
                    if (_sprite.anchor != SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER)
                    {
                        posY = (_sprite.height / 2f) * -1;
                    }
                    sprite2.transform.localPosition = new Vector3(sprite2.transform.localPosition.x, posY, sprite2.transform.localPosition.z);
                    bSel = true;
                }
            }

            if (sprite2.name == "GWarBuff")
            {
                // Every GWarBuff child is placed from both heights. A sprite height of 100 and a
                // buff height of 36 give -(50 - 20) = -30.
                float posY = ((_sprite.height / 2f) - (sprite2.height / 1.8f)) * -1;
                sprite2.transform.localPosition = new Vector3(sprite2.transform.localPosition.x, posY, sprite2.transform.localPosition.z);
            }
        }
    }

    public void SetSpriteAnchor(SpriteRoot.ANCHOR_METHOD anchor)
    {
        if (_sprite == null)
            return;

        _sprite.anchor = anchor;

        // Only a collider on this GameObject is adjusted, not colliders on children.
        BoxCollider collision = (BoxCollider)gameObject.GetComponent(typeof(BoxCollider));
        if (collision != null)
        {
            if(anchor == SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER)
            {
                // Moves the collider centre up to half the sprite height, keeping X and Z; a
                // height of 80 gives 40.
                collision.center = new Vector3(collision.center.x, _sprite.height * 0.5f, collision.center.z);
            }
            else if (anchor == SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET)
            {
                float m_FilterRatio = CSUtilManager.Instance.GetResolutionRatioCurrent();
            }
            
        }
    }

    public void SetScale(Vector3 scale)
    {
        if (_sprite == null)
            return;
        
        BoxCollider collision = (BoxCollider)gameObject.GetComponent(typeof(BoxCollider));
        if (collision != null)
        {
            // The same current resolution ratio is applied to width and height. The resize only
            // happens when the GameObject has a BoxCollider.
            float m_FilterRatio = CSUtilManager.Instance.GetResolutionRatioCurrent();
            _sprite.ReSizeForResolution(m_FilterRatio, m_FilterRatio, false);
        }
             
    }

    public void ShowDeadEffect(float delay)
    {
        
        // Started by name so that OnDestroy can stop it. Calling this twice runs two independent
        // effects.
        StartCoroutine("IEnumShowDeadEffect", delay );

    }

    private IEnumerator IEnumShowDeadEffect(float delay)
    {
        
        
        yield return new WaitForSeconds(delay);
        CSParticleManager.Instance.ShowBattleDeadEffect(DeadEffectKeyName, transform.position);
        // The object is hidden only after the effect has been spawned at its position.
        SetActive(false);
    }


}

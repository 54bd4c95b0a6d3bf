/*
 * Drives a sprite-based character by keeping the SpriteRenderer, Animator and an added BoxCollider
 * of either this object or a child attached through SetSpriteObj, and routing the base class's
 * animation, color and facing calls onto them. Requests for "Dead_01" stop the Animator, disable
 * the collider and swap in a fixed death sprite loaded through ResourceMgr. Other names are mapped
 * through CS3DCharacterMgr to an exported state name and played. ShowDeadEffect waits a delay,
 * spawns the particle effect named by DeadEffectKeyName at the current position, then deactivates
 * the object.
 */
using UnityEngine;
using System.Collections;

public class CSAnimatedSprite : CSCharacterObjectInfo
{
    #region MyRegion
    GameObject _SpriteObject;
    SpriteRenderer _SpriteRenderer;
    Animator _Animator;
    BoxCollider _Collider;
    public string DeadEffectKeyName { get; set; }
    #endregion

    #region MonoBehaviour

    // Use this for initialization	
    void Awake()
    {
        // Awake looks only on this object; a later SetSpriteObj call replaces both references with
        // the child's components.
        _SpriteRenderer = GetComponent<SpriteRenderer>();
        _Animator = GetComponent<Animator>();

        if (_SpriteRenderer && _SpriteRenderer.sprite)
        {
            // The collider is added only when a renderer with an assigned sprite exists, so later
            // code tests _Collider before touching it.
            _Collider = gameObject.AddComponent<BoxCollider>();
        }
    }

    void OnDestroy()
    {
        Release();
        StopCoroutine("IEnumShowDeadEffect");
    }
    #endregion

    public void SetSpriteObj(GameObject go)
    {
        // A null argument returns at once and leaves every reference unchanged.
        if (go == null)
        {
            return;
        }

        _SpriteObject = go;
        go.transform.SetParent(transform);

        _SpriteRenderer = go.GetComponent<SpriteRenderer>();
        _Animator = go.GetComponent<Animator>();

        if (_SpriteRenderer && _SpriteRenderer.sprite)
        {
            Vector2 vPivot = _SpriteRenderer.sprite.pivot;
            float fPixelsPerUnit = _SpriteRenderer.sprite.pixelsPerUnit;

            float fSizeX = _SpriteRenderer.sprite.bounds.size.x;
            float fSizeY = _SpriteRenderer.sprite.bounds.size.y;

            // The collider goes on this object, not the child; each call with a sprite adds one
            // more BoxCollider, and _Collider keeps only the newest.
            _Collider = gameObject.AddComponent<BoxCollider>();
        }
    }

    #region SGGAME_NATIONs
    protected override void Release()
    {
        OnRelease();
    }

    public override CSCharacterObjectInfo.ObjectType GetObjectType()
    {
        return (ObjectType.SPRITE);
    }

    public override void SetMaterialColor(Color color)
    {
        if (_SpriteRenderer == null)
        {
            return;
        }

        _SpriteRenderer.color = color;
    }

    public override bool PlayAnim(string aniName)
    {
        if (_Animator == null)
        {
            return false;
        }

        // The death case bypasses the Animator: it is disabled so it does not drive the renderer
        // while the static death sprite is shown.
        if (aniName == "Dead_01")
        {
            _Animator.enabled = false;
            if (_Collider)
            {
                _Collider.enabled = false; //애니매틱스 마지막 페이지의 흰색으로 변경되는 이펙트의 위치에 맞추기 위해 콜라이더를 끕니다.
            }

            Sprite sprite = TSingleton<ResourceMgr>.Instance.OnLoad<Sprite>("External/SpriteCharacter/SHime_2DCharacter/Common/Dead_01");

            if (_SpriteRenderer)
            {
                _SpriteRenderer.sprite = sprite;
            }


        }
        else
        {
            // Any non-death animation re-enables the collider that an earlier death request turned
            // off.
            if (_Collider)
            {
                _Collider.enabled = true;
            }
            string aniExportName = TSingleton<CS3DCharacterMgr>.Instance.GetExportedAniName(aniName);

            _Animator.Play(aniExportName);
            _Animator.enabled = false;
            _Animator.enabled = true;
        }

        return (false);
    }
    /// <summary>
    /// aniTime is not read; this overload follows the same steps as PlayAnim(string).
    /// </summary>
    public override bool PlayAnim(string aniName, float aniTime)
    {
        if (_Animator == null)
        {
            return false;
        }

        if (aniName == "Dead_01")
        {
            _Animator.enabled = false;

            if (_Collider)
            {
                _Collider.enabled = false;   //애니매틱스 마지막 페이지의 흰색으로 변경되는 이펙트의 위치에 맞추기 위해 콜라이더를 끕니다.
            }

            Sprite sprite = TSingleton<ResourceMgr>.Instance.OnLoad<Sprite>("External/SpriteCharacter/SHime_2DCharacter/Common/Dead_01");

            if (_SpriteRenderer)
            {
                _SpriteRenderer.sprite = sprite;
            }


        }
        else
        {
            if (_Collider)
            {
                _Collider.enabled = true;
            }

            string aniExportName = TSingleton<CS3DCharacterMgr>.Instance.GetExportedAniName(aniName);
            _Animator.Play(aniExportName);
            _Animator.enabled = false;
            _Animator.enabled = true;
        }

        return (false);

    }
    /// <summary>
    /// Same death/other branching as the PlayAnim overloads, without a return value.
    /// </summary>
    public override void PlayAnimOnce(string aniName)
    {
        if (_Animator == null)
        {
            return;
        }

        if (aniName == "Dead_01")
        {
            _Animator.enabled = false;
            if (_Collider)
            {
                _Collider.enabled = false;      //callider는 한 애니메이션 내에서 설정되어도 바로 적용되지 않고, idle에 해당되는 애니메이션에 콜라이디는 false재생이 안된다?
            }
            Sprite sprite = TSingleton<ResourceMgr>.Instance.OnLoad<Sprite>("External/SpriteCharacter/SHime_2DCharacter/Common/Dead_01");
            if (_SpriteRenderer)
            {
                _SpriteRenderer.sprite = sprite;
            }
        }
        else
        {
            if (_Collider)
            {
                _Collider.enabled = true;
            }
            string aniExportName = TSingleton<CS3DCharacterMgr>.Instance.GetExportedAniName(aniName);
            _Animator.Play(aniExportName);
            _Animator.enabled = false;
            _Animator.enabled = true;
        }
    }

    public override void SetDirect(SGDirection direct)
    {
        if (_SpriteRenderer == null)
        {
            return;
        }

        // LEFT clears flipX and RIGHT sets it, so the unflipped art is the left-facing pose; other
        // directions keep the current flip.
        switch (direct)
        {
            case SGDirection.LEFT:
                _SpriteRenderer.flipX = false;
                break;
            case SGDirection.RIGHT:
                _SpriteRenderer.flipX = true;
                break;
            default:
                break;

        }
    }

    public override void FadeIn()
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("FadeIn");
        }
    }

    public override void FadeOut()
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("FadeOut");
        }
    }

    public override void RePositionAttachSprite()
    {
    }

    public void ShowDeadEffect(float delay)
    {
        // Started by name so that OnDestroy can stop it with the same string.
        StartCoroutine("IEnumShowDeadEffect", delay);
    }

    IEnumerator IEnumShowDeadEffect(float delay)
    {
        yield return new WaitForSeconds(delay);
        TSingleton<CSParticleManager>.Instance.ShowBattleDeadEffect(DeadEffectKeyName, transform.position);

        // Deactivating triggers the base class's OnDisable, which stops its tracked coroutine by
        // name.
        this.SetActive(false); //외계인사망 이펙트가 모두 보이면 외계인이 보이지 않아야 합니다.
    }
    #endregion
}

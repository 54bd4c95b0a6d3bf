/*
 * Implements the character base for a 3D model driven by an FbxPlayer found on this object or a
 * child in Awake. Four animation names map to FbxPlayer actions, while direction, color, single
 * play and sprite repositioning only log in debug mode. FadeIn and FadeOut move the object along z
 * toward 0 or -3 at a fixed rate.
 */
using UnityEngine;
using System.Collections;

public class CSObject3D : CSCharacterObjectInfo
{
    private FbxPlayer _fbxPlayer;

    void Awake()
    {
        _fbxPlayer = (FbxPlayer)GetComponentInChildren(typeof(FbxPlayer));
    }

    #region SGGAME_NATIONs
    protected override void Release()
    {
        OnRelease();

        // The fade coroutines were started by name, so they are stopped here with the same
        // strings.
        StopCoroutine("IEnumFadeIn");
        StopCoroutine("IEnumFadeOut");
    }
    #endregion

    #region 인터페이스 함수
    public FbxPlayer FbxPlayer{get { return _fbxPlayer; } }

    public override ObjectType GetObjectType()
    {
        return ObjectType.MODEL3D;
    }

    public override void SetMaterialColor(Color color)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("SetMaterialColor");
        }
    }

    public override bool PlayAnim(string aniName)
    {
        // Names other than these four leave the current action running.
        switch (aniName)
        {
            case "Stand_01":
                _fbxPlayer.ActionIdle();
                break;
            case "Move_01":
                _fbxPlayer.ActionWalk();
                break;
            case "MeleeAtkInst_01":
                _fbxPlayer.ActionAttack();
                break;
            case "Dead_01":
                _fbxPlayer.ActionDead();
                break;
            default:
                break;

        }

        return (false);
    }
    public override bool PlayAnim(string aniName, float aniTime)
    {
        // aniTime is not read.
        PlayAnim(aniName);

        return false;
    }
    public override void PlayAnimOnce(string aniName)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("PlayAnimOnce " + aniName);
        }
    }

    public override void SetDirect(SGDirection direct)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("SetDirect " + direct);
        }
    }

    public override void RePositionAttachSprite()
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("RePositionAttachSprite");
        }
    }

    public override void FadeIn()
    {
        StartCoroutine("IEnumFadeIn");
    }

    IEnumerator IEnumFadeIn()
    {
        while (true)
        {
            yield return null;

            // Moves 1 unit per second toward z = 0, so a start at z = -3 takes about 3 s; a start
            // at or above 0 snaps to 0 on the first frame.
            float posZ = transform.position.z + 1 * Time.deltaTime;

            if (posZ >= 0.0f)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y, 0.0f);
                break;
            }

            transform.position = new Vector3(transform.position.x, transform.position.y, posZ);
        }
    }

    public override void FadeOut()
    {
        StartCoroutine("IEnumFadeOut");
    }

    IEnumerator IEnumFadeOut()
    {
        while (true)
        {
            yield return null;

            // Moves 0.5 units per second toward z = -3, so a start at z = 0 takes about 6 s before
            // it clamps at -3.
            float posZ = transform.position.z - 0.5f * Time.deltaTime;

            if (posZ < -3.0f)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y, -3.0f);
                break;
            }

            transform.position = new Vector3(transform.position.x, transform.position.y, posZ);
        }
    }
    #endregion
}

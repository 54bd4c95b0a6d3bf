/*
 * Acts as the character display for objects built on a SpriteManager that Awake finds on the same
 * GameObject. Only SetMaterialColor and CreateSprite act on that manager. The animation, facing,
 * fade and reposition hooks only log their call in debug mode, and both PlayAnim overloads always
 * return false.
 */
using UnityEngine;

public class CSObjectSpriteMG : CSCharacterObjectInfo {
    // 角色個體所使用到的資訊放在此處
    private SpriteManager _spriteManager = null;
    /// <summary>
    /// Null until Awake runs, and null when no SpriteManager is attached.
    /// </summary>
    public SpriteManager SpriteManager {
        get { return _spriteManager; }
    }
    void Awake() {
        _spriteManager = GetComponent<SpriteManager>();
    }

    protected override void Release() {      
        OnRelease();
    }

    void OnDestroy() {
        Release();
    }

    public override CSCharacterObjectInfo.ObjectType GetObjectType() {
        return ObjectType.SPRITE_MG;
    }

    public override void SetMaterialColor(Color color) {
        if (_spriteManager != null && _spriteManager.GetComponent<Renderer>() != null && _spriteManager.GetComponent<Renderer>().material != null) {
            _spriteManager.GetComponent<Renderer>().material.color = color;
        } else {
            // A missing manager, renderer or material is reported with this object's name instead
            // of being passed over.
            Debug.LogError(this.name);
        }
    }

    public override bool PlayAnim(string aniName) {
        if (CSUtils.IsDebug())
            Debug.Log("PlayAnim");
        return false;
    }

    public override bool PlayAnim(string aniName, float aniTime) {
        if (CSUtils.IsDebug())
            Debug.Log("PlayAnim");
        return false;
    }

    public override void PlayAnimOnce(string aniName) {
        if (CSUtils.IsDebug())
            Debug.Log("PlayAnimOnce " + aniName);
    }

    public override void SetDirect(SGDirection direct) {
        if (CSUtils.IsDebug())
            Debug.Log("SetDirect " + direct);
    }

    public override void FadeIn() {
        if (CSUtils.IsDebug())
            Debug.Log("FadeIn");
    }

    public override void FadeOut() {
        if (CSUtils.IsDebug())
            Debug.Log("FadeOut");
    }

    public override void RePositionAttachSprite() {
        if (CSUtils.IsDebug())
            Debug.Log("RePositionAttachSprite");
    }

    public SpriteRoot CreateSprite(GameObject child) {
        // Hands sprite creation to the cached manager, passing the given GameObject through.
        return _spriteManager.CreateSprite(child);
    }
}

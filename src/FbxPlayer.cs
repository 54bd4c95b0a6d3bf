/*
 * Plays the idle, walk, attack and dead clips assigned in the inspector through the legacy
 * Animation component on the same object. Each action starts its clip only when that clip is not
 * already playing, so calling it every frame doesn't restart it.
 */
using UnityEngine;

public class FbxPlayer : CSObject3D {
    [SerializeField]
    public AnimationClip idle;

    [SerializeField]
    public AnimationClip walk;

    [SerializeField]
    public AnimationClip attack;

    [SerializeField]
    public AnimationClip dead;

    public void ActionIdle() {
        if (!GetComponent<Animation>().IsPlaying(idle.name)) {
            GetComponent<Animation>().Play(idle.name);
        }
    }
    public void ActionWalk() {
        if (!GetComponent<Animation>().IsPlaying(walk.name)) {
            GetComponent<Animation>().Play(walk.name);
        }
    }
    public void ActionAttack() {
        if (!GetComponent<Animation>().IsPlaying(attack.name)) {
            GetComponent<Animation>().Play(attack.name);
        }
    }
    public void ActionDead() {
        if (!GetComponent<Animation>().IsPlaying(dead.name)) {
            // The component's wrap mode is set to Once before playing, and nothing here sets it
            // back for later clips.
            GetComponent<Animation>().wrapMode = WrapMode.Once;
            GetComponent<Animation>().Play(dead.name);
        }
    }

    protected override void Release() {
        base.Release();
    }

    void OnDestroy() {
        Release();
    }
}

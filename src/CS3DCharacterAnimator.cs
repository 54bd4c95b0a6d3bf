using UnityEngine;

/// <summary>
/// An Animator state behaviour with no overrides; it adds no behaviour yet.
/// </summary>
public class CS3DCharacterAnimator : StateMachineBehaviour {
}

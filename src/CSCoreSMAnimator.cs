/*
 * Animator state-machine behaviour that runs on entering a state machine. It checks the current
 * state on layer 0 and, for the seven idle-like states, writes a matching number into the
 * "IdleIndex" parameter. It does this only when the animator's GameObject also has a
 * CharacterBattleEvent.
 */
using UnityEngine;

public class CSCoreSMAnimator : StateMachineBehaviour
{

    int IDLE = Animator.StringToHash("IDLE");
    int IDLE_R = Animator.StringToHash("IDLE_R");

    int ACTION_OVER = Animator.StringToHash("ACTION_OVER");
    int ACTION_OVER_R = Animator.StringToHash("ACTION_OVER_R");

    int CHARGING = Animator.StringToHash("CHARGING");
    int CHARGING_R = Animator.StringToHash("CHARGING_R");

    //애니메이션 숫자 지정
    int DEFENDED = Animator.StringToHash("DEFENDED");

    //임시 참조.
    CharacterBattleEvent tempcharacterBattleEvent;

    //좌우 반전 이벤트라면 1
    int IsLeft = 0;


    /// <summary>
    /// IDLE and ACTION_OVER give 1, their _R variants give 0, both CHARGING names give 4 and
    /// DEFENDED gives 6. Any other hash gives the default 1, but IdleSetting calls this only for
    /// hashes that SkippAni accepts.
    /// </summary>
    int GetIdleStateIndex(int a_shortNameHash)
    {

        int returnIndex = 1;
        if (a_shortNameHash == IDLE) { returnIndex = 1; }
        if (a_shortNameHash == IDLE_R) { returnIndex = 0; }

        if (a_shortNameHash == ACTION_OVER) { returnIndex = 1; }
        if (a_shortNameHash == ACTION_OVER_R) { returnIndex = 0; }

        if (a_shortNameHash == CHARGING) { returnIndex = 4; }
        if (a_shortNameHash == CHARGING_R) { returnIndex = 4; }

        if (a_shortNameHash == DEFENDED) { returnIndex = 6; }

        return returnIndex;
    }


    /// <summary>
    /// Accepts exactly the seven hashes that GetIdleStateIndex maps.
    /// </summary>
    bool SkippAni(int a_shortNameHash)
    {
        if (a_shortNameHash == IDLE ||
            a_shortNameHash == IDLE_R ||
            a_shortNameHash == ACTION_OVER ||
            a_shortNameHash == ACTION_OVER_R ||
            a_shortNameHash == CHARGING ||
            a_shortNameHash == CHARGING_R ||
            a_shortNameHash == DEFENDED)
        {
            return true;
        }

        return false;
    }

    void IdleSetting(Animator a_animator)
    {
        // Uses layer 0 only; for example, when its current state is CHARGING_R, IdleIndex is set
        // to 4.
        int shortNameHashID = a_animator.GetCurrentAnimatorStateInfo(0).shortNameHash;

        if (SkippAni(shortNameHashID))
        {
            // The component is only tested for presence; the stored reference is not used further
            // here.
            tempcharacterBattleEvent = a_animator.gameObject.GetComponent<CharacterBattleEvent>();

            if (tempcharacterBattleEvent != null)
            {
                int tempIndex = GetIdleStateIndex(shortNameHashID);
                a_animator.SetInteger("IdleIndex", tempIndex);
            }
        }
    }

    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        IdleSetting(animator);
    }

}

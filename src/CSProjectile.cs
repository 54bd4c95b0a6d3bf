/*
 * Projectile component that, in LINEAR mode, turns toward its Target at every physics step and
 * sets its Rigidbody velocity straight at it, so it follows a moving target. On trigger contact
 * with an action-collider layer, it plays "DAMAGED" on the Animator above the hit object and sends
 * PlayHitEffect to itself with the hit CharacterBattleEvent.
 */
using UnityEngine;


public class CSProjectile : MonoBehaviour 
{
	bool _isLEFT = true;
	long _aSK_ID = 0;
	long _cmd_ID = 0;
	long _Target_ID = 0;
	
	public GameObject Owner = null;
	public GameObject Target = null;
	
	public Projectile_Motion MoveState = Projectile_Motion.LINEAR;
	private Vector3 vDirection        = Vector3.zero;
	
	public void SetDestroyTime(float a_Destroy)
	{
		// Schedules this projectile's destruction a_Destroy seconds from now.
		DestroyObject(gameObject,a_Destroy);
	}

	public float Velocity { get; set; }
	public long CMD_ID { get{return _cmd_ID;} set{_cmd_ID = value;} }
	public long TARGET_ID { get{return _Target_ID;} set{_Target_ID = value;} }
	public bool IsLEFT { get{return _isLEFT;} set{_isLEFT = value;} }
	public long ASK_ID { get{return _aSK_ID;} set{_aSK_ID = value;} }
	
	public void OnDestroy()
	{
	}
	
	void Awake() 
	{
	}
	
	void start()
	{
	}

	// Update
	void FixedUpdate()
	{
		// With no target, the Rigidbody keeps whatever velocity it last had.
		if(Target == null)
		{
			return;
		}

		if(MoveState == Projectile_Motion.LINEAR)
		{
			transform.LookAt(Target.transform);
			// The direction is recomputed every step, so with Velocity 5 the speed is 5 regardless
			// of distance.
			vDirection        = (Target.transform.position - transform.position).normalized; 
			GetComponent<Rigidbody>().velocity = vDirection * Velocity;	
		}
    }
	
	public void OnTriggerEnter( Collider a_Collider )
	{
		// Contacts with other projectiles are ignored.
		if(LayerMask.LayerToName(a_Collider.gameObject.layer) == "Projectile")
		{
			return;
		}
		
		if( LayerMask.LayerToName(a_Collider.gameObject.layer) == "ActionColliderEnenmy" ||
            LayerMask.LayerToName(a_Collider.gameObject.layer) == "ActionCollider"        )
        {
			
            // The CharacterBattleEvent is looked up on the object holding the first
            // SkinnedMeshRenderer under the collider, not on the collider itself.
            CharacterBattleEvent ChampionBattleEvent = 
				((SkinnedMeshRenderer)a_Collider.gameObject.GetComponentInChildren<SkinnedMeshRenderer>()).gameObject.
				GetComponent<CharacterBattleEvent>();
			
            if (ChampionBattleEvent != null)
            {

                //reaction Animation
				Animator anim = a_Collider.gameObject.GetComponentInParent<Animator>();
                if (anim != null)
                {
                    anim.Play("DAMAGED");

					// The message goes to this projectile's own GameObject, so a component on it
					// must implement PlayHitEffect.
					gameObject.SendMessage("PlayHitEffect",ChampionBattleEvent);
                }
            }
        }
	}
	
	public void OnTriggerExit( Collider a_Collider )
	{
	}	
	
}

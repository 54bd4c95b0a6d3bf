/*
 * Unity component for a battle map tile that links to a previous node object and a next node
 * object, and holds the tile's animation reference. Awake records the GameObject name for
 * checking. Disabling the component clears both links, while ResetEventNode clears only the next
 * link.
 */
using UnityEngine;


public class CSBattleEventNode : MonoBehaviour
{
	//전단계 노드 포인터
	public GameObject preTargetGameObject;

	//현재 노드 포인터
	public GameObject targetGameObject;

	//현재 노드 타일 오브젝트 애니메이션
    public BattleNodeAni battleNodeAni;

	//검증용 현재 타일이 무슨 타일이지 표시하는..
    public string ObjectName;

	AnimatorControllerParameter      CurrentParem = new AnimatorControllerParameter();


	public void ResetEventNode()
	{
		targetGameObject = null;
	}

	public void OnDisable()
	{
		// preTargetGameObject is cleared only when a next link exists, so a node with only a
		// previous link keeps it after being disabled.
		if(targetGameObject != null)
		{
			targetGameObject = null;
			preTargetGameObject = null;
		}
	}

	//노드의 다음포인터할당
	public void SetNextNodeObject(GameObject a_NextGameObject)
	{
		targetGameObject = a_NextGameObject;
	}

	public void SetBattleNodeAni(BattleNodeAni a_battleNodeAni)
	{
		battleNodeAni = a_battleNodeAni;
	}

	void Awake()
	{
		ObjectName = gameObject.name;
	}

	/// <summary>
	/// Returns the type of the first Animator parameter whose name matches. It also returns Bool
	/// when the animator is missing or no parameter matches, so a Bool result does not prove a
	/// match.
	/// </summary>
	AnimatorControllerParameterType GetAnimatorParam(Animator a_Animator, string a_AnimationName)
	{
		Animator anim = a_Animator;

		if (anim)
		{
			AnimatorControllerParameter[] pArray = anim.parameters;

			foreach (AnimatorControllerParameter param in pArray)
			{
				if(param.name == a_AnimationName)
				{
					return param.type;
				}
			}
		}

		return AnimatorControllerParameterType.Bool;
	}

	//트리거 인터 샥션
	public void OnTriggerEnter(Collider a_Collider)
	{
	}

	public void OnTriggerExit(Collider a_Collider)
	{
	}
}

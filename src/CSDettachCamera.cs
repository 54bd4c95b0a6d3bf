/*
 * An Animator state behaviour that, when its state exits, unparents every camera under the
 * "Camera_Dummy" child of CurrentObject, gives the one named "3DCamera" a fixed rotation and
 * position, and destroys CurrentObject after 0.1 s. CurrentObject has to be assigned beforehand;
 * while it is null the exit does nothing.
 */
using UnityEngine;

/// <summary>
/// Battle Camera를 Melee ACt Motion 에서 떼 내는 역할만 합니다.
/// </summary>
public class CSDettachCamera : StateMachineBehaviour
{
    public GameObject CurrentObject { get; set; }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (CurrentObject != null)
        {
            Transform CameraDummyTransform = CurrentObject.transform.Find("Camera_Dummy");

            if (CameraDummyTransform != null)
            {
                Transform tr = null;
                Camera[] childrenCamera = CameraDummyTransform.GetComponentsInChildren<Camera>(); 

                for (int i = 0; i < childrenCamera.Length; i++) 
                {
                    tr = childrenCamera[i].transform;

                    if (tr != null)
                    {                       
                        // Detaching first keeps the cameras alive when CurrentObject is destroyed
                        // below.
                        tr.parent = null;                        
                        if (childrenCamera[i].name == "3DCamera")
                        {                          
                          tr.rotation = Quaternion.Euler(new Vector3( 15.743f, 0.07f, 0.86f));
                          tr.position = new Vector3(0,8.2f,-31f);
                        }
                    }
                }
            }

            DestroyObject(CurrentObject, 0.1f);
        }
    }
}

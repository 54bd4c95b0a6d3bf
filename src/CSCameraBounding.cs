/*
 * When a collider leaves this trigger, it tweens that collider's object 50 units toward this
 * object's position, measured on the horizontal plane, over half a second with a spring ease.
 */
using UnityEngine;

public class CSCameraBounding : MonoBehaviour 
{
    public void OnTriggerEnter(Collider other)
    {
    }

    public void OnTriggerExit(Collider other)
    {
        Vector3 objPos = other.gameObject.transform.position;
        Vector3 thisPos = this.transform.position;
        thisPos.y = objPos.y;
        Vector3 dir = (thisPos - objPos).normalized;

        Vector3 targetPos = objPos + (dir * 50.0f);
        LeanTween.move(other.gameObject, targetPos, 0.5f).setEase(LeanTweenType.easeSpring);
    }
}

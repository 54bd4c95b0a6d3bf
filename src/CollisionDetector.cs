/*
 * Unity collision callback: on each new collision it logs contacts in debug builds and draws every
 * contact normal as a white ray. It attaches an AddExplosion component when the object has none.
 */
using UnityEngine;

public class CollisionDetector : MonoBehaviour
{
	private void OnCollisionEnter(Collision collision)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("OnCollisionEnter ");
		}
		foreach (ContactPoint contactPoint in collision.contacts)
		{
			if (CSUtils.IsDebug())
			{
				Debug.Log(contactPoint.thisCollider.name + " hit " + contactPoint.otherCollider.name);
			}
			Debug.DrawRay(contactPoint.point, contactPoint.normal, Color.white);
		}

		AddExplosion addExplosion = (AddExplosion)gameObject.GetComponent(typeof(AddExplosion));
		if (addExplosion == null)
		{
			// The early return skips the debug log below, which only runs when an AddExplosion
			// component is already attached.
			gameObject.AddComponent(typeof(AddExplosion));
			return;
		}
		if (CSUtils.IsDebug())
		{
			Debug.Log("AddExplosion ������Ʈ�� �̹� ����. ");
		}
	}
}

/*
 * Flies the object along an arc from its current position to a target, then destroys it. Fire_Move
 * builds an arc center from the midpoint plus offsets. The coroutine slerps between the start and
 * end vectors taken relative to that center.
 */
using UnityEngine;
using System.Collections;

public class CSTestBullet : MonoBehaviour
{
	bool _isUpdate = false;

	float _startTime = 0f;
	Vector3 _vTargetPos = Vector3.zero;

	Vector3 _vRiseRelCenter = Vector3.zero;
	Vector3 _vSetRelCenter = Vector3.zero;
	Vector3 _vCenter = Vector3.zero;
	Vector3 _vCurrPos = Vector3.zero;
	float _journeyTime = 2.0f;

	public void Fire_Move( Vector3 targetPos, float x, float y, float z, float center, float journeyTime )
	{
		_vCurrPos = transform.position;
		_vTargetPos = targetPos;
		_vCenter = (_vCurrPos + _vTargetPos) * 0.5F;
		_vCenter.x += Mathf.Abs(_vTargetPos.x-_vCurrPos.x)*center + x;
		// Example: start (0,0,0), target (10,0,0), y 2 and other offsets 0 give center (5,-2,0);
		// halfway, the slerp lands near (5,3.4,0), so the path bulges upward.
		_vCenter.y -= y;
		_vCenter.z += Mathf.Abs(_vTargetPos.z-_vCurrPos.z)*center + z;


		_journeyTime = journeyTime;

		_vRiseRelCenter = _vCurrPos - _vCenter;
		_vSetRelCenter = _vTargetPos - _vCenter;

		Debug.LogError(transform.position + "  " + targetPos);
		Debug.LogError(_vRiseRelCenter + "  " + _vSetRelCenter);
		Debug.LogError(_vCenter);

		_startTime = Time.time;
		_isUpdate = true;

		StartCoroutine(IEnum_Move());
	}

	IEnumerator IEnum_Move()
	{
		while(_isUpdate)
		{
			yield return null;

			float fracComplete = (Time.time - _startTime) / _journeyTime;
			_vCurrPos = Vector3.Slerp(_vRiseRelCenter, _vSetRelCenter, fracComplete);
			_vCurrPos += _vCenter;
			
			transform.LookAt(_vCurrPos);

			transform.position = _vCurrPos;

			// Slerp clamps its fraction at 1, so after journeyTime the position sits on the target
			// and this check ends the loop.
			if(Vector3.Distance(_vCurrPos, _vTargetPos) <= 0.2f)
			{
				_isUpdate = false;
			}
		}


		if(_isUpdate == false)
		{
			GameObject.Destroy(gameObject, 0.0f);
		}
	}
}

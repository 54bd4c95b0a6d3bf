/*
 * Flies a projectile to a target along one of three paths and destroys it on arrival. The three
 * paths are a two-leg path through a bend point, a straight line raised 2 units, and an arc around
 * a computed center. Each Fire method stores positions in the shared fields and starts its
 * coroutine only if none is running. Each coroutine moves and faces the object once per frame
 * until it is close enough to the target. On arrival it sends a projectile-hit message to
 * BActionObjectMgr if SetBAParameter supplied a parameter that enables it.
 */
using UnityEngine;
using System.Collections;

public class CSBullet2 : MonoBehaviour
{
    bool    _isUpdate;                        // 행동중인지 체크
    float   _startTime;                       // 진행 시작시간.
    float   _speed;                           // 진행 속도
    Vector3 _vStartPos = Vector3.zero;        // 기본위치
    Vector3 _vCurrPos  = Vector3.zero;        // 현재위치
    Vector3 _vTargetPos = Vector3.zero;       // 목표위치

    /// <summary>
    /// _vRiseRelCenter holds the start and _vSetRelCenter the target, each measured from _vCenter,
    /// for the arc flight.
    /// </summary>
    Vector3 _vRiseRelCenter = Vector3.zero;   // 중심점의 지역적 좌표.
    Vector3 _vSetRelCenter = Vector3.zero;    // 중심점의 지역적 좌표.
    Vector3 _vCenter = Vector3.zero;          // 원의 중심점.
    /// <summary>
    /// Lerp factor shared by the one-point and direct flights; it starts at 0 and only the switch
    /// between the two legs of the one-point flight sets it back to 0.
    /// </summary>
    float   _curTime         = 0;             // 현재 이동 시간
    /// <summary>
    /// Used as the time limit of the direct flight and overwritten by Fire_MoveLefp with the arc's
    /// duration in seconds, so both flights read the same field.
    /// </summary>
    float   _journeyTime = 2.0f;              // 도착 시간.

    GameObject m_CurrentEffect = null;
    BActionParameter _bactionParameter = null;
    Effect_Data? _effectData = null;

    public void SetBAParameter(BActionParameter a_param)
    {
        _bactionParameter = a_param;
    }

    public void SetEffectData(Effect_Data a_EffectData, GameObject a_CurrentEffect)
    {
        _effectData = a_EffectData;
        m_CurrentEffect = a_CurrentEffect;
    }

    /// <summary> 투사체 기본 비행 체크 </summary>
    public void Fire_MoveByOnePoint(Vector3 a_targetPos, float a_xDiff, float a_yDiff, float a_speed, CSEasyingFns.EasingType a_eType)
    {
        _vStartPos = this.transform.position;
        _vCurrPos = this.transform.position;

        _vTargetPos = a_targetPos;
        // The bend point starts at the launch position, then moves a_xDiff along x toward the
        // target's side and a_yDiff up; e.g. start (0,0,0), target (-5,0,3), xDiff 2, yDiff 4
        // gives a bend point of (-2,4,0).
        _vCenter = _vStartPos;
        if (_vTargetPos.x - _vStartPos.x > 0)
        {
            _vCenter.x += a_xDiff;
        }
        else
        {
            _vCenter.x -= a_xDiff;
        }
        _vCenter.y += a_yDiff;

        _speed = a_speed;

        // A call while a flight is running only overwrites the fields; no second coroutine starts,
        // and the running one reads the new values at its next check.
        if (_isUpdate == false)
        {
            _isUpdate = true;
            StartCoroutine(IEnum_MoveOnePoint(a_eType));
        }
    }

    /// <summary>
    /// First leg goes from the start to the bend point, second from the bend point to _vTargetPos;
    /// a_eType is passed in but the motion is a plain linear Lerp.
    /// </summary>
    IEnumerator IEnum_MoveOnePoint(CSEasyingFns.EasingType a_eType)
    {
        Vector3 tempStart = _vStartPos;
        Vector3 tempTarget = _vCenter;
        float tempMaxCurTime = 1.1f;
        while (_isUpdate)
        {
            _vCurrPos = Vector3.Lerp(tempStart, tempTarget, _curTime);
            transform.LookAt(_vCurrPos);
            this.transform.position = _vCurrPos;

            yield return null;

            // With speed 2 at 60 frames per second, _curTime grows by about 0.033 per frame, so a
            // leg takes roughly 30 frames.
            _curTime += Time.deltaTime * _speed;				// 시간 증가시킨다.
            if (_curTime >= tempMaxCurTime || Vector3.Distance(_vCurrPos, tempTarget) <= 0.2f)
            {
                // 한점에서 다른점으로 이동할떄 사용. - 2점 중심점
                if(tempTarget == _vCenter)
                {
                    // Switching legs: the bend point becomes the new start and the real target the
                    // new goal, with the clock back at 0 and the limit lowered to 1.0.
                    tempStart = _vCenter;
                    tempTarget = _vTargetPos;

                    _curTime = 0;
                    tempMaxCurTime = 1.0f;
                }
                else
                {
                    _isUpdate = false;							// 목적지 도착.
                }
            }
        }

        if (_isUpdate == false)
        {
            // The hit message needs both a parameter from SetBAParameter and its projectile-event
            // flag; without them the object is just destroyed.
            if (_bactionParameter != null && _bactionParameter.IsProjectileEventEnable == true)
            {
                TSingleton<BActionObjectMgr>.Instance.OnMsg(_bactionParameter, BAMsg.BAMsg_ProjectileHitted);
            }

            payBackMemoryPoolData();
            Destroy(this.gameObject, 0f);
        }
    }

    void payBackMemoryPoolData()
    {
    }

    /// <summary> 투사체 기본 비행 체크 </summary>
    public void Fire_MoveDirect(Vector3 a_targetPos, float a_speed)
    {
        Vector3 tempHeight = new Vector3(0, 2.0f, 0);                   // 총알 목표위치, 생성위치에서 얼마 위로 할지 임의로 정함.
        _speed = a_speed;
       
        // Start and target are both raised by 2 units, so the shot follows a line parallel to the
        // one between them, above it.
        _vStartPos = this.transform.position + tempHeight;
        _vCurrPos = this.transform.position + tempHeight;
        _vTargetPos = a_targetPos + tempHeight;
        _vCenter = _vStartPos;

        if (_isUpdate == false)
        {
            _isUpdate = true;
            StartCoroutine(IEnum_MoveDirect(CSEasyingFns.EasingType.linear));
        }
    }

    IEnumerator IEnum_MoveDirect(CSEasyingFns.EasingType a_eType)
    {
        while (_isUpdate)
        {
            _vCurrPos = Vector3.Lerp(_vStartPos, _vTargetPos, _curTime);
            transform.LookAt(_vCurrPos);
            this.transform.position = _vCurrPos;

            yield return null;

            _curTime += Time.deltaTime * _speed;				// 시간 증가시킨다.
            // Lerp clamps at 1, so with the default limit of 2 the shot reaches the target at
            // _curTime 1, and the 0.2 distance check ends the flight there or just before.
            if (_curTime >= _journeyTime || Vector3.Distance(_vCurrPos, _vTargetPos) <= 0.2f)
            {
                _isUpdate = false;							// 목적지 도착.
            }
        }

        if (_isUpdate == false)
        {
            if (_bactionParameter != null && _bactionParameter.IsProjectileEventEnable == true)
            {
                TSingleton<BActionObjectMgr>.Instance.OnMsg(_bactionParameter, BAMsg.BAMsg_ProjectileHitted);
            }

            payBackMemoryPoolData();
            Destroy(this.gameObject, 0f);
        }
    }

    /// <summary>
    /// Gives the arc's offsets for each MoveType: x is always 0, y defaults to 1, and center is a
    /// signed fraction of the x or z span whose sign follows the target's side; RANDOM also draws y
    /// from 0.4 to 0.6 and sets z to ±1.
    /// </summary>
    void GetMoveType_Value(MoveType type, bool isLeft_Target, out float x, out float y, out float z, out float center)
    {
        x = 0;
        y = 1;
        z = 0;
        center = 0;

        switch(type)
        {
            case MoveType.DIRECT: break;
            case MoveType.PARABOLA: center = (isLeft_Target == true ? -0.5f : 0.5f); break;
            case MoveType.PARABOLA2: center = (isLeft_Target == true ? -0.05f : 0.05f); break;
            case MoveType.RANDOM:
                y = UnityEngine.Random.Range(0.4f, 0.6f);
                z = (isLeft_Target == true ? -1 : 1);
                center = (isLeft_Target == true ? -0.5f : 0.5f);
                break;
        }
    }

    /// <summary> 투사체 쏠떄</summary>
    public void Fire_MoveLefp(Vector3 targetPos, float a_speed, MoveType type)
    {
        _vCurrPos = this.transform.position;
        _vTargetPos = targetPos;
        _vCenter = (_vCurrPos + _vTargetPos) * 0.5f;    // 원의 중심은 출발점과 도착점의 중점.
        bool isLeft_right = true;

        // isLeft_right stays true when the target is to the left of or level with the start on x.
        if (_vCurrPos.x < targetPos.x)
        {
            isLeft_right = false;
        }
        float moveX, moveY, moveZ, centerValue;
        GetMoveType_Value(type, isLeft_right, out moveX, out moveY, out moveZ, out centerValue);

        // Example: start (0,0,0), target (10,0,4), PARABOLA gives isLeft_right false and
        // centerValue 0.5. The midpoint (5,0,2) then becomes x = 5 - 10·0.5 = 0, y = -1, and z = 2
        // - 4·0.5 = 0. The center is (0,-1,0).
        _vCenter.x -= Mathf.Abs(_vTargetPos.x - _vCurrPos.x) * centerValue + moveX;
        _vCenter.y -= moveY;

        // The z shift takes its direction from both the x side and the z order of start and
        // target, so the arc bows to the same side relative to the direction of travel.
        if(isLeft_right == false)
        {
            if (_vCurrPos.z < targetPos.z)
            {
                _vCenter.z -= Mathf.Abs(_vTargetPos.z - _vCurrPos.z) * centerValue + moveZ;
            }
            else
            {
                _vCenter.z += Mathf.Abs(_vTargetPos.z - _vCurrPos.z) * centerValue + moveZ;
            }
        }
        else
        {
            if (_vCurrPos.z < targetPos.z)
            {
                _vCenter.z += Mathf.Abs(_vTargetPos.z - _vCurrPos.z) * centerValue + moveZ;
            }
            else
            {
                _vCenter.z -= Mathf.Abs(_vTargetPos.z - _vCurrPos.z) * centerValue + moveZ;
            }
        }
        
        // Speed is in units per second along the straight chord; in the example above the chord is
        // about 10.77, so speed 5 gives about 2.15 s.
        _journeyTime = Vector3.Distance(_vCurrPos, _vTargetPos) / a_speed;
        _vRiseRelCenter = _vCurrPos - _vCenter;
        _vSetRelCenter = _vTargetPos - _vCenter;

        // Arc progress is measured in real time since this call, not with _curTime.
        _startTime = Time.time;

        if (_isUpdate == false)
        {
            _isUpdate = true;
            StartCoroutine(IEnum_MoveLerp());
        }
    }

    IEnumerator IEnum_MoveLerp()
    {
        while (_isUpdate)
        {
            yield return null;
            float fracComplete = (Time.time - _startTime) / _journeyTime;   // 진행 시간
            // Slerp turns the direction and blends the length of the two center-relative vectors,
            // and adding the center returns to world space. The fraction is clamped at 1, where
            // the point equals the target, so the 0.1 check ends the flight.
            _vCurrPos = Vector3.Slerp(_vRiseRelCenter, _vSetRelCenter, fracComplete);
            _vCurrPos += _vCenter;
            transform.LookAt(_vCurrPos);
            this.transform.position = _vCurrPos;

            if (Vector3.Distance(_vCurrPos, _vTargetPos) <= 0.1f)
            {
                _isUpdate = false;							// 목적지 도착.
            }
        }

        if (_isUpdate == false)
        {
            if (_bactionParameter != null && _bactionParameter.IsProjectileEventEnable == true)
            {
                TSingleton<BActionObjectMgr>.Instance.OnMsg(_bactionParameter, BAMsg.BAMsg_ProjectileHitted);
            }

            payBackMemoryPoolData();
            // Unlike the other two flights, destruction here waits 0.25 s after arrival.
            Destroy(this.gameObject, 0.25f);
        }
    }
}

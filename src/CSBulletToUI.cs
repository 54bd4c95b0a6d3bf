/*
 * Moves an object from the 3D scene toward a point given in screen coordinates and destroys it
 * when the countdown in _curTime runs out or the move completes. Whenever the camera's position,
 * field of view or yaw changes, it converts the screen point to world space 200 units in front of
 * the camera. It then starts a new LeanTween move for the remaining time and rescales the object
 * for the current field of view.
 */
using UnityEngine;
using System.Collections;

public class CSBulletToUI : MonoBehaviour
{
    #region Private Variable
    Camera _camera3D;
    float _playTime;
    float _curTime;
    Vector3 _startPos = Vector3.zero;
    Vector3 _targetPos = Vector3.zero;
    Vector3 _currentPos = Vector3.zero;
    LTDescr Info;
    bool _isUpdate;
    float _angle;

    //해상도가 바뀔때만 재계산을 한다.
    Vector3 _precameraPos = Vector3.zero;
    /// <summary>
    /// Starting at 4 means any field of view other than 4 triggers a retarget on the first pass.
    /// </summary>
    float _currentFOV = 4f;
    #endregion

    Vector3 OrginScale = Vector3.one;

    void ScaleControll()
    {
        Vector3 temp = transform.localScale;

        // A field of view of 40 keeps the original scale; 60 gives 1.5 times it.
        float currentFOV = _camera3D.fieldOfView / 40f;

        transform.localScale = OrginScale * currentFOV;
    }

    IEnumerator _play()
    {
        while(_isUpdate == true)
        {
            yield return null;

            _curTime -= Time.deltaTime;

            if (_curTime <= 0.01f)
            {
                _isUpdate = false;
            }

            if (_isUpdate == true)
            {
                yield return null;

                if (_camera3D.transform.position != _precameraPos || _currentFOV != _camera3D.fieldOfView || _angle != _camera3D.transform.eulerAngles.y)
                {
                    _precameraPos = _camera3D.transform.position;
                    _currentFOV = _camera3D.fieldOfView;
                    _angle = _camera3D.transform.eulerAngles.y;

                    // ScreenToWorldPoint reads z as the distance in front of the camera, so the
                    // screen point is placed 200 units deep.
                    _targetPos.z = 200f;
                    _currentPos = _camera3D.ScreenToWorldPoint(_targetPos);

                    ScaleControll();

                    // Each camera change starts a fresh tween over the remaining _curTime, and the
                    // tween destroys the object when it completes.
                    if (this.gameObject != null)
                        LeanTween.move(this.gameObject, _currentPos, _curTime).setEase(LeanTweenType.easeOutQuad)
                            .setOnComplete( ()=> 
                            {
                                Destroy(this.gameObject);
                            });
                }

                if( _currentFOV != _camera3D.fieldOfView)
                {
                    _currentFOV = _camera3D.fieldOfView;
                }
            }

            if (_isUpdate == false && this.gameObject != null)
            {
                Destroy(this.gameObject);
            }
        }
    }
}

/*
 * Places a UI label over a world-space point and keeps it there every frame. Init must run first:
 * it caches the UI root, the main camera and this object's label. SetPosition only stores the
 * world point. LateUpdate projects that point into the UI through CSUtilManager.
 */
using UnityEngine;

public class CSG46_11 : MonoBehaviour
{
    Transform _transform = null;
    UILabel _lbl        = null;
    UIRoot _root        = null;
    Camera _camera      = null;
    Vector3 _position   = Vector3.zero;

    void Awake()
    {

    }

    void OnDestroy()
    {
        _transform = null;
        _lbl    = null;
        _root   = null;
        _camera = null;
    }

    public void Init()
    {
        _root   = TSingleton<CS2DAssetManager>.Instance.UIMainRoot.GetComponent<UIRoot>();
        _camera = TSingleton<CSCameraManager>.Instance._MainCamera;
        
        _lbl    = GetComponent<UILabel>();
    }

    public void SetPosition(Vector3 pos)        { _position = pos; }

    /// <summary>
    /// Throws if Init has not run yet, because _lbl is only assigned there.
    /// </summary>
    public void Set_Name(string name)           { _lbl.text = name; }

    public void Update_Position()
    {
        // Until Init has cached both the root and the camera, the label keeps its last local
        // position.
        if (_root != null && _camera != null)
        {
            Vector3 pos     = _position;            
            // Projects a point 20 units below the stored position, so the label sits under it. For
            // example, a stored y of 100 is projected from y 80.
            pos.y           = pos.y - 20.0f;
            
            transform.localPosition = TSingleton<CSUtilManager>.Instance.GetWorldToScreenPosition(_root, _camera, pos);            
        }
    }

    public void LateUpdate()
    {
        Update_Position();
    }
}

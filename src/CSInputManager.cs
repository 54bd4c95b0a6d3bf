/*
 * Pinch zoom for one camera handed over by OnCreate. On every LateUpdate after that, a two-finger
 * pinch changes the orthographic size, or the field of view for a perspective camera. The change
 * is the pinch distance change times a ratio, and it is applied only if the result stays strictly
 * inside bounds derived from the camera's starting value. Nothing happens before OnCreate.
 */
using UnityEngine;

public class CSInputManager : TSingleton<CSInputManager>
{
    private Camera m_Camera;
    private bool m_IsUpdate;
    /// <summary>
    /// These defaults apply only until OnCreate replaces them with bounds based on the camera.
    /// </summary>
    private float m_ViewSizeMin = 30;
    private float m_ViewSizeMax = 100;

    /// <summary>
    /// Scales pixel distance to view units. A 20-pixel spread gives a change of 4.
    /// </summary>
    private float m_DeltaRatio = 0.2f;

    protected override void Awake()
    {
        if (FindObjectsOfType(typeof(CSInputManager)).Length > 1)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject); 
    }

    public float ViewSizeMin { get { return m_ViewSizeMin; } }
    public float ViewSizeMax { get { return m_ViewSizeMax; } }

    /// <summary>
    /// Bounds are half and one and a half times the current value. An orthographic size of 10 gives
    /// a range from 5 to 15, and a field of view of 60 gives 30 to 90. Calling it again re-bases
    /// the bounds on the camera's value at that moment.
    /// </summary>
    public void OnCreate(Camera a_Camera)
    {
        m_Camera = a_Camera;

        if (m_Camera.orthographic)
        {
            m_ViewSizeMin = m_Camera.orthographicSize * 0.5f;
            m_ViewSizeMax = m_Camera.orthographicSize * 1.5f;
        }
        else
        {
            m_ViewSizeMin = m_Camera.fieldOfView  * 0.5f;
            m_ViewSizeMax = m_Camera.fieldOfView  * 1.5f;
        }

        m_IsUpdate = true;
    }

    public void LateUpdate()
    {
        if (m_IsUpdate && m_Camera != null)
        {
            OnUpdatePinch(m_Camera);
        }
    }

    /// <summary>
    /// Subtracts the scaled delta, so spreading the fingers lowers the size or field of view and
    /// zooms in. Size 10 with a 20-pixel spread becomes 6.
    /// </summary>
    private void OnUpdatePinch(Camera a_Camera)
    {
        if (IsPinch())
        {
            float ViewSize = 0.0f;
            float PinchDelta = GetPinchDelta() * m_DeltaRatio;

            if (a_Camera.orthographic)
            {
                ViewSize = a_Camera.orthographicSize - PinchDelta;
                // A result on or past a bound is dropped rather than clamped. From 5.5, a change
                // of 1 would give 4.5 against a minimum of 5, so the camera stays at 5.5.
                if (ViewSize > m_ViewSizeMin && ViewSize < m_ViewSizeMax)
                {
                    a_Camera.orthographicSize = ViewSize;
                }
            }
            else
            {
                ViewSize = a_Camera.fieldOfView - PinchDelta;
                if (ViewSize > m_ViewSizeMin && ViewSize < m_ViewSizeMax)
                {
                    a_Camera.fieldOfView = ViewSize;
                }
            }

            
        }
    }

    /// <summary>
    /// True only when exactly two touches are both in the Moved phase and their distance actually
    /// changed. This is the same test GetPinchDelta makes before returning a value.
    /// </summary>
    private bool IsPinch()
    {
        if (Input.touchCount == 2)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                if (Input.GetTouch(1).phase == TouchPhase.Moved)
                {
                    Vector2 curDist = Input.GetTouch(0).position - Input.GetTouch(1).position;
                    // Rebuilds last frame's finger gap by taking each touch's deltaPosition off
                    // its current position.
                    Vector2 prevDist = ((Input.GetTouch(0).position - Input.GetTouch(0).deltaPosition) - (Input.GetTouch(1).position - Input.GetTouch(1).deltaPosition));
                    float delta = curDist.magnitude - prevDist.magnitude;
                    if (delta == 0.0f)
                        return false;
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Measured in screen pixels for this frame only. It returns 0 when the touch count is not two
    /// or either touch is not moving.
    /// </summary>
    public float GetPinchDelta()
    {
        if (Input.touchCount == 2)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                if (Input.GetTouch(1).phase == TouchPhase.Moved)
                {
                    Vector2 curDist = Input.GetTouch(0).position - Input.GetTouch(1).position;
                    Vector2 prevDist = ((Input.GetTouch(0).position - Input.GetTouch(0).deltaPosition) - (Input.GetTouch(1).position - Input.GetTouch(1).deltaPosition));
                    float delta = curDist.magnitude - prevDist.magnitude;  // 커지면 +, 작아지면 -   
                    return delta;
                }
            }
        }
        return 0.0f;
    }
}

/*
 * Holds the 2D, 3D and render-texture cameras in one object that survives scene loads, so other
 * code can set and read them through properties. Each getter returns its stored camera, or returns
 * null and first logs an error in debug runs when none has been set.
 */
using UnityEngine;

public class CSCameraSelector : TSingleton<CSCameraSelector>
{
    private Camera m_2DCamera = null;
    private Camera m_2DCurCamera = null;

    private Camera m_3DCamera = null;
    private Camera m_3DCurCamera = null;

    //3D RenderTexture용
    private Camera m_RT3DCamera = null;

    protected override void Awake()
    {
        // When a later scene brings another instance, that newcomer runs Awake, finds both objects
        // and destroys its own GameObject, so the first, persistent one stays in place.
        if (GameObject.FindObjectsOfType<CSCameraSelector>().Length > 1)
        {
            GameObject.Destroy(gameObject);
        }
        else
        {
            GameObject.DontDestroyOnLoad(gameObject);
        }
    }

    public Camera _2DCamera
    {
        get
        {
            // The 2D, 3D and render-texture getters all follow this pattern. Callers must still
            // handle a null result, because the getter only logs and never throws.
            if(null != m_2DCamera)
            {
                return m_2DCamera;
            }
            else
            {
                if (CSUtils.IsDebug())
                {
                    Debug.LogError("#### Can Not Found 2D Camera. ####");
                }

                return null;
            }
        }

        set
        {
            // Setters store whatever they are given, including null, and after a null every read
            // of this property logs the error again in debug runs.
            m_2DCamera = value;
        }
    }

    public Camera _2DCurCamera
    {
        get
        {
            if (null != m_2DCurCamera)
            {
                return m_2DCurCamera;
            }
            else
            {
                if (CSUtils.IsDebug())
                {
                    Debug.LogError("#### Can Not Found 2D Current Camera. ####");
                }

                return null;
            }
        }

        set
        {
            m_2DCurCamera = value;
        }
    }

    public Camera _3DCamera
    {
        get
        {
            if (null != m_3DCamera)
            {
                return m_3DCamera;
            }
            else
            {
                if (CSUtils.IsDebug())
                {
                    Debug.LogError("#### Can Not Found 3D Camera. ####");
                }

                return null;
            }
        }

        set
        {
            m_3DCamera = value;
        }
    }

    public Camera _3DCurCamera
    {
        get
        {
            if (null != m_3DCurCamera)
            {
                return m_3DCurCamera;
            }
            else
            {
                if (CSUtils.IsDebug())
                {
                    Debug.LogError("#### Can Not Found 3D Current Camera. ####");
                }

                return null;
            }
        }

        set
        {
            m_3DCurCamera = value;
        }
    }

    public Camera _RT3DCamera
    {
        get
        {
            if (null != m_RT3DCamera)
            {
                return m_RT3DCamera;
            }
            else
            {
                if (CSUtils.IsDebug())
                {
                    Debug.LogError("#### Can Not Found 3D RenderTexture Camera. ####");
                }

                return null;
            }
        }

        set
        {
            m_RT3DCamera = value;
        }
    }
}

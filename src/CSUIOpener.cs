/*
 * Keeps a registry, kept across scene loads, from numeric keys to UI transforms, and lets callers
 * send a named message to a registered UI by key.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSUIOpener : TSingleton<CSUIOpener>
{
    Dictionary<long, Transform> m_dicData = new Dictionary<long, Transform>();
    Transform m_transCurr;

    #region Unity
    protected override void Awake ()
    {
        // Keeps a single instance alive across scene loads; any extra instance destroys its own
        // game object.
        if( FindObjectsOfType<CSUIOpener>().Length > 1 )
        {
            Destroy( this.gameObject );
        }
        else
        {
            DontDestroyOnLoad( this.gameObject );
        }
    }
    #endregion

    #region Method
    public void SetUI( long key, Transform trans )
    {
        // The first transform registered under a key wins; later ones are ignored, with an error
        // logged only when CSUtils.IsDebug() is true.
        if( !m_dicData.ContainsKey( key ) )
        {
            m_dicData.Add( key, trans );
        }
        else
        {
            if( CSUtils.IsDebug() )
            {
                Debug.LogError( "The same key already exists : [ " + key + " ]" );
            }
        }
    }

    public Transform GetUI( long key )
    {
        if( m_dicData.ContainsKey( key ) )
        {
            // A hit also becomes the current transform returned by GetCurrTrans; a miss returns
            // null and leaves the current transform unchanged.
            m_transCurr = m_dicData[ key ];
            return GetCurrTrans();
        }
        else
        {
            if( CSUtils.IsDebug() )
            {
                Debug.LogError( "Exception Error : Can Not Found Key : [ " + key + " ]" );
            }
        }

        return null;
    }

    public Transform GetCurrTrans()
    {
        return m_transCurr;
    }

    public void OnOpen<T>( long key, string func, object param ) where T : Component
    {
        // 호출 가능 여부를 확인.
        if( m_dicData.ContainsKey( key ) )
        {
            // Nothing is sent when the registered object has no T component, and
            // DontRequireReceiver means no error is raised when no method named func exists.
            var ui = m_dicData[ key ].GetComponent<T>();
            if( ui != null )
            {
                var obj = ui.gameObject;
                // 접근 가능 여부
                obj.SendMessage( func, param, SendMessageOptions.DontRequireReceiver );
            }
        }
        else if( CSUtils.IsDebug() )
        {
            Debug.LogError( "Exception Error : Can Not Found Key : [ " + key + " ]" );
        }
    }
    #endregion
}

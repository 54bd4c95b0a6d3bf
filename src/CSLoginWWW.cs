using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;


#if UNITY_WP8
using WWW = UnityEngine.WWW;

#endif
using UnityEngine;

public class CSLoginWWW : MonoBehaviour
{
    public CSLoginWWW()
    {
    }
}

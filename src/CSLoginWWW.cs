

#if UNITY_WP8

#endif
using UnityEngine;

public class CSLoginWWW : MonoBehaviour
{
    public CSLoginWWW()
    {
    }
}

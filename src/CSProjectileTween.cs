/*
 * Empty component with only an explicit constructor and no behaviour.
 */
using UnityEngine;

public class CSProjectileTween : MonoBehaviour {

	public CSProjectileTween()
	{					
	}
}

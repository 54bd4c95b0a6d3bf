/*
 * Turns the effect object on once, delaytime seconds after Start, if it is inactive.
 */
using UnityEngine;

public class CSAutoDelay : MonoBehaviour {
	public float delaytime;
	public GameObject effect = null;
	
	void Start() {

		Invoke("ActiveObject", delaytime);
    }
	
	void ActiveObject()
	{
		if(effect != null && !effect.activeSelf)
			effect.SetActive(true);
	}
}

/*
 * Turns the effect object off once, delaytime seconds after Start, if it is active.
 */
using UnityEngine;

public class CSAutoHide : MonoBehaviour {

	public GameObject effect = null;
	public float delaytime;

	void Start()
	{
		Invoke("ActiveObject", delaytime);
	}
	
	
	void ActiveObject()
	{
		if(effect != null && effect.activeSelf)
			effect.SetActive(false);
	}
}

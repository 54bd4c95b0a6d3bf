/*
 * Pre-builds a fixed set of battle death particle effects, keeps them inactive under one root
 * object, and shows one at a given position for 1.3 seconds on request. BattleDeadEffect fills a
 * name-keyed dictionary with one command effect and ten others for each side. ShowBattleDeadEffect
 * activates an effect by key, and a coroutine turns it off again. RemoveAllParticle destroys every
 * effect and the root, and it must run before BattleDeadEffect is called again, because
 * Dictionary.Add throws on the repeated keys.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CSParticleManager : TSingleton<CSParticleManager>
{
	private GameObject _effectRoot;
	private Dictionary<string, GameObject> m_dicData = new Dictionary<string, GameObject>();
	private Dictionary<string, GameObject> _particlDic = new Dictionary<string, GameObject>();
	private bool _isViewBattleEffect = true;

	protected override void Awake()
	{
		if(FindObjectsOfType(typeof(CSParticleManager)).Length > 1)
			Destroy(this.gameObject);
		else
			DontDestroyOnLoad(this.gameObject);
	}
	#region 전투 Effect
	private void BattleDeadeEffect(GameObject go)
	{
		CSSoundController.Instance.UpdateSoundVolume(go);
		if(go != null)
		{
			// When battle effects are hidden, renderers named with "Corpse_" are disabled and
			// other particles' animated colours are set to black with alpha kept. The object is
			// deactivated in either case.
			if(!_isViewBattleEffect)
			{
				Component[] comp = go.GetComponentsInChildren(typeof(ParticleRenderer));
				foreach(Component c in comp)
				{
					if(c.name.Contains("Corpse_"))
					{
						ParticleRenderer pr = (ParticleRenderer)c;
						pr.enabled = false;
					}
					else
					{
						ParticleAnimator pa = (ParticleAnimator)c.GetComponentInChildren(typeof(ParticleAnimator));
						if(pa != null)
						{
							Color[] colors = pa.colorAnimation;
							for(int i=0 ;i<colors.Length ;i ++)
							{
								colors[i].r = 0;
								colors[i].g = 0;
								colors[i].b = 0;
							}
							// The colour array is assigned back to colorAnimation so the blackened
							// colours take effect on the animator.
							pa.colorAnimation = colors;
						}
					}
				}
			}
			
			go.SetActive(false);
		}
	}
	
	public void BattleDeadEffect()
	{
		string cmdL = "External/Effect/EFT_Battle/Dead/Dead_02_Left";
		string mosL = "External/Effect/EFT_Battle/Dead/Dead_01_Left";
		string cmdR = "External/Effect/EFT_Battle/Dead/Dead_02_Right";
		string mosR = "External/Effect/EFT_Battle/Dead/Dead_01_Right";
		
		
		_effectRoot = new GameObject();
		_effectRoot.name = "EffectRoot";
		
		string resName = cmdL;
		GameObject go = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>(resName);
		BattleDeadeEffect(go);
		go.transform.parent = _effectRoot.transform;
		_particlDic.Add("cmd_Left_00", go);
		
		for(int i = 1 ; i < 11; i++)
		{
			resName = mosL;
			GameObject go2 = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>(resName);
			BattleDeadeEffect(go2);
			go2.transform.parent = _effectRoot.transform;
			// Keys use two zero-padded digits; for example, i=3 gives "mos_Left_03". Valid keys
			// are "cmd_Left_00", "mos_Left_01" to "mos_Left_10", and the same pattern for Right.
			_particlDic.Add("mos_Left_"+string.Format("{0:00}",i), go2);
		}
		
		resName = cmdR;
		GameObject go3 = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>(resName);
		BattleDeadeEffect(go3);
		go3.transform.parent = _effectRoot.transform;
		_particlDic.Add("cmd_Right_00", go3);
		for(int i = 1 ; i < 11; i++)
		{
			resName = mosR;
			GameObject go4 = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>(resName);
			BattleDeadeEffect(go4);
			go4.transform.parent = _effectRoot.transform;
			_particlDic.Add("mos_Right_"+string.Format("{0:00}",i), go4);
		}
	}
	
	public void ShowBattleDeadEffect(string keyName, Vector3 vPos)
	{
		if(_particlDic.ContainsKey(keyName))
		{
			GameObject go = _particlDic[keyName];
			go.transform.position = vPos;
			go.SetActive(true);
			
			// Each show starts its own 1.3 s coroutine. Showing the same key again within that
			// time leaves the earlier coroutine to hide it when the first 1.3 s ends.
			DelaySetActive(keyName);
		}
		else
		{
			Debug.LogError(keyName);
		}
	}
	
	public void ShowOffBattleDeadEffect(string keyName)
	{
		if(_particlDic.ContainsKey(keyName))
		{
			GameObject go = _particlDic[keyName];
			go.SetActive(false);
		}
		else
		{
			Debug.LogError(keyName);
		}
	}
	
	public void DelaySetActive(string keyName)
    {
        // The string form of StartCoroutine passes keyName as the coroutine's single argument.
        StartCoroutine("IEnumDelaySetActive", keyName);
    }
    
	IEnumerator IEnumDelaySetActive(string keyName)
    {
        yield return new WaitForSeconds(1.3f);//시간 세팅
		ShowOffBattleDeadEffect(keyName);
    }
	
	public void RemoveAllParticle()
	{
		// The keys are copied first because the loop writes to _particlDic, and changing a
		// dictionary while enumerating its Keys throws.
		List<string> keysList = new List<string>(_particlDic.Keys);

		if(0 < keysList.Count)
		{
			for (int i = 0, count = keysList.Count; i < count; ++i) 
			{      
				string key = keysList[i];
				
				Destroy(_particlDic[key], 0.0f);
				_particlDic[key] = null;
			}
			_particlDic.Clear();
		}
		
		// The root is destroyed after its children, and the field is nulled so a later
		// BattleDeadEffect builds a new one.
		Destroy(_effectRoot);
		_effectRoot = null;
		
		keysList.Clear();
		keysList	= null;
	}
	#endregion
}

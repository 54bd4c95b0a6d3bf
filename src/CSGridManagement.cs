using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CSGridManagement : CSChildManagement
{
	/// <summary>
	/// Not used by any method shown in this class.
	/// </summary>
	Dictionary<long , CSChild_9701> m_DicChild	= new Dictionary<long, CSChild_9701>();
	
	/// <summary>
	/// Every override only calls the base, so this grid behaves exactly like CSChildManagement.
	/// </summary>
	public override void InitSettings(Transform a_transRoot, string a_PrefabName, List<long> a_listID)
	{
		base.InitSettings(a_transRoot, a_PrefabName, a_listID);
	}
	
	/// <summary>
	/// 리스트에 있는 ID에 해당하는 prefab 들 업데이트
	/// ID는 실제 prefab에 할당되어있는 ID임
	/// </summary>
	public override void OnUpdateAll(List<long> a_listID)
	{
		base.OnUpdateAll(a_listID);
	}
	
	
	public override void OnUpdate(long a_ID)
	{
		base.OnUpdate(a_ID);
	}
	
	/// <summary>
	/// 자식 prefab 들 다 제거
	/// </summary>
	public override void RemoveAll()
	{
		base.RemoveAll();
	}
	
	/// <summary>
	/// 자식 prefab 중에서 오직 a_ID 에 해당하는 prefab 만 지움
	/// </summary>
	public override void RemovePrefab(long a_ID)
	{
		base.RemovePrefab(a_ID);
	}
	
	/// <summary>
	/// 새로운 가족 하나가 추가되었다 기존 자식들은 유지하고 자식을 추가한다
	/// </summary>
	public override void AddPrefab(Transform a_transRoot, string a_PrefabName, long a_ID)
	{
		base.AddPrefab (a_transRoot, a_PrefabName, a_ID);
	}

	
	protected override void CreateChild(Transform a_transRoot, string a_PrefabName, long a_ID)
	{
		base.CreateChild(a_transRoot, a_PrefabName, a_ID);
	}
	
	protected override IEnumerator SetData(object a_Item, long a_ID)
	{
		return base.SetData(a_Item, a_ID);
	}
}

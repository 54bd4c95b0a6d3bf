/*
 * World map scene. Enter finds and caches the 3D camera, opens the world map UI and starts a
 * camera action; Exit clears the nation-group table. UpdateScene is a key-held tuning hook: Insert
 * and Delete rescale the nation-group objects' distances from the camera center, Home and End do
 * the same for the nation table, all through one shared OffSet.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WorldMapScene : BaseScene
{
	public WorldMapScene()
	{
	}

	protected override void Register()
	{
	}

	public override void Enter()
	{
		base.Enter();
		this.Init_Camera();
		if (CSUtils.IsDebug())
		{
			UnityEngine.Debug.LogFormat("<color={0}>============ Enter : MapScene ============</color>", new object[]
			{
				Colors.silver
			});
		}
		TSingleton<UIPrefabManager>.Instance.UIValOpen("3103_testworldmap", 0L, 0L, false);
		// Passes 1 as a_Time and 0.5 as a_Delay; nothing happens if no CSTouchCamera was found.
		this.StartCameraAction(1f, 0.5f);
	}

	public override void Exit()
	{
		this.m_NationGroup.Clear();
		if (CSUtils.IsDebug())
		{
			UnityEngine.Debug.LogFormat("<color={0}>============ Exit : MapScene ============</color>", new object[]
			{
				Colors.silver
			});
		}
		base.Exit();
	}

	private void StartCameraAction(float a_Time, float a_Delay)
	{
		if (this.touchcamera != null)
		{
			this.touchcamera.CameraActStart(a_Time, a_Delay);
		}
	}

	private void Init_Camera()
	{
		this.LayerMask_Building = 8192;
		// Each reference is looked up only while null, so re-entering reuses the cached camera
		// objects.
		if (this.Camera3D == null)
		{
			this.Camera3D = GameObject.Find("3DCamera");
		}
		if (this.Camera3DCom == null)
		{
			this.Camera3DCom = this.Camera3D.GetComponent<Camera>();
		}
		if (this.touchcamera == null)
		{
			this.touchcamera = this.Camera3D.GetComponent<CSTouchCamera>();
		}
		BattleViewForDesign.Instance.SetTopViewCameraType(eGameScene.WORLDMAP, true, 2.7f, 1000f, 80f);
	}

	private void ChangeDistance(float a_Offset, bool a_ZoomIn)
	{
		Dictionary<long, GameObject>.Enumerator enumerator = this.m_NationGroup.GetEnumerator();
		GameObject gameObject = null;
		UnityEngine.Vector3 targetPos = UnityEngine.Vector3.zero;
		UnityEngine.Vector3 centerPos = this.touchcamera.CenterPos;
		// The center is flattened to y 0, so the scaling pivots on a ground point.
		centerPos.y = 0f;
		UnityEngine.Vector3 newPos = UnityEngine.Vector3.zero;
		while (enumerator.MoveNext())
		{
			gameObject = enumerator.Current.Value;
			targetPos = gameObject.transform.position;
			newPos = centerPos;
			// center + direction * distance equals center + (position - center) * factor, so each
			// object's offset from the flattened center, height included, is scaled; e.g. 100
			// units at factor 0.9999 becomes 99.99.
			UnityEngine.Vector3 direction = gameObject.transform.position - centerPos;
			// A near-zero offset normalizes to zero, which places that object on the flattened
			// center.
			direction.Normalize();
			float distance = 0f;
			if (a_ZoomIn)
			{
				distance = UnityEngine.Vector3.Distance(centerPos, targetPos) * a_Offset;
			}
			else
			{
				// Zooming out ignores a_Offset and always grows distances by 0.1% per call.
				distance = UnityEngine.Vector3.Distance(centerPos, targetPos) * 1.001f;
			}
			newPos += direction * distance;
			gameObject.transform.position = new UnityEngine.Vector3(newPos.x, newPos.y, newPos.z);
		}
	}

	private void ChangeDistanceNation(float a_Offset, bool a_ZoomIn)
	{
		// Same scaling as ChangeDistance, applied to m_Nation instead of m_NationGroup.
		Dictionary<long, GameObject>.Enumerator enumerator = this.m_Nation.GetEnumerator();
		GameObject gameObject = null;
		UnityEngine.Vector3 targetPos = UnityEngine.Vector3.zero;
		UnityEngine.Vector3 centerPos = this.touchcamera.CenterPos;
		centerPos.y = 0f;
		UnityEngine.Vector3 newPos = UnityEngine.Vector3.zero;
		while (enumerator.MoveNext())
		{
			gameObject = enumerator.Current.Value;
			targetPos = gameObject.transform.position;
			newPos = centerPos;
			UnityEngine.Vector3 direction = gameObject.transform.position - centerPos;
			direction.Normalize();
			float distance = 0f;
			if (a_ZoomIn)
			{
				distance = UnityEngine.Vector3.Distance(centerPos, targetPos) * a_Offset;
			}
			else
			{
				distance = UnityEngine.Vector3.Distance(centerPos, targetPos) * 1.001f;
			}
			newPos += direction * distance;
			gameObject.transform.position = new UnityEngine.Vector3(newPos.x, newPos.y, newPos.z);
		}
	}

	public override void UpdateScene()
	{
		if (UnityEngine.Input.GetKey(KeyCode.Insert))
		{
			// Held keys act every frame and the changes compound: Insert lowers OffSet by 0.0001
			// per frame, so three frames apply factors 0.9999, 0.9998 and 0.9997 in turn. Delete
			// raises OffSet, which only a later zoom-in uses.
			this.OffSet -= 0.0001f;
			this.ChangeDistance(this.OffSet, true);
		}
		if (UnityEngine.Input.GetKey(KeyCode.Delete))
		{
			this.OffSet += 0.0001f;
			this.ChangeDistance(this.OffSet, false);
		}
		if (UnityEngine.Input.GetKey(KeyCode.Home))
		{
			this.OffSet -= 0.0001f;
			this.ChangeDistanceNation(this.OffSet, true);
		}
		if (UnityEngine.Input.GetKey(KeyCode.End))
		{
			this.OffSet += 0.0001f;
			this.ChangeDistanceNation(this.OffSet, false);
		}
	}

	private GameObject Camera3D;

	private Camera Camera3DCom;

	private CSTouchCamera touchcamera;

	private RaycastHit hit;

	private Ray ray;

	private Dictionary<long, GameObject> m_NationGroup = new Dictionary<long, GameObject>();

	private Dictionary<long, GameObject> m_Nation = new Dictionary<long, GameObject>();

	private int LayerMask_Building;

	private float OffSet = 1f;

	private UnityEngine.Vector3 DestPos = UnityEngine.Vector3.zero;
}

/*
 * Drives a camera from touch input in the LOBBY and GUILDAREA scenes. Each frame, LateUpdate reads
 * the touches: one finger pans the camera, and two fingers pinch-zoom by scaling the field of view
 * or orthographic size between HEIGHT_MIN and HEIGHT_MAX. A two-finger twist orbits the camera
 * around a point ahead of it, within ±45° of a reference heading. oldTouchPositions carries finger
 * positions from frame to frame. LeanTween animates intro zooms, a spring bounce at minimum zoom
 * and a pull-back toward CenterPos; InitCamerValue sets the range, centre and heading these use.
 */
using System;
using System.Collections;
using UnityEngine;

public class CSTouchCamera : MonoBehaviour
{
	private Transform _transform;

	private Camera _camera;

	public bool ActiveCameraTouch;

	public float perspectiveZoomSpeed = 350f;

	public float MobileMoveSpeed = 18f;

	public float MoveSpeed = 0.05f;

	/// <summary>
	/// HEIGHT_MIN and HEIGHT_MAX bound the zoom value, which is the field of view in degrees or the
	/// orthographic size, not a position height.
	/// </summary>
	public float HEIGHT_MIN = 9.8f;

	public float HEIGHT_MAX = 40f;

	private Vector3 Velocity = Vector3.zero;

	private float fVelocity;

	private float pinchTurnRatio = 1.57079637f;

	private float minTurnAngle = 0.25f;

	private float turnAngleDelta;

	private float turnAngle;

	private Vector3 standardDirection = Vector3.zero;

	private Vector3 currentDirection = Vector3.zero;

	private float LimitAngle = 45f;

	public Vector3 TempValue = new Vector3(0.5f, 0.5f, 10f);

	private float Ratio;

	private float Mouse_dx;

	private float Mouse_dy;

	public Vector3 CenterPos = Vector3.zero;

	private float Length;

	private Vector3 CameraDirection = Vector3.zero;

	private Vector3 CameraLeftDirection = Vector3.zero;

	private Vector3 CurrentCameraPos = Vector3.zero;

	private Vector3 TargetPosition = Vector3.zero;

	private Vector3 ResultPos = Vector3.zero;

	public Vector3 FinalPos = Vector3.zero;

	private Vector2 LimittedPos = Vector2.zero;

	private float inertiaDuration = 0.5f;

	private Vector2 scrollDirection = Vector2.zero;

	private Vector3 scrollDirection2 = Vector3.zero;

	private float minimumScrollVelocity = 100f;

	private float CurrentHeight;

	private float scrollVelocity;

	private float timeTouchPhaseEnded;

	/// <summary>
	/// Clears only the first finger's stored position, so the next single-finger Began records a
	/// fresh start point.
	/// </summary>
	public void ClearTouchPosData()
	{
		this.oldTouchPositions[0] = null;
	}

	/// <summary>
	/// Gives the current zoom measure: orthographic size for an orthographic camera, field of view
	/// otherwise, or 1 with no Camera. Pan speed, clamping and tween start values all read it.
	/// </summary>
	private float GetRatioCameraType()
	{
		if (this._camera != null)
		{
			if (this._camera.orthographic)
			{
				return this._camera.orthographicSize;
			}
			return this._camera.fieldOfView;
		}
		return 1f;
	}

	public Transform NextPosition;

	private Vector2 TestDir = Vector3.zero;

	private Vector3 TargetPos = Vector3.zero;

	private Vector3 MoveVector = Vector3.zero;

	private Vector3 tempPosition = Vector3.zero;

	/// <summary>
	/// Previous-frame screen positions of fingers 0 and 1. A null entry means not yet seeded, and
	/// the next frame then records instead of moving.
	/// </summary>
	private Vector2?[] oldTouchPositions = new Vector2?[2];

	private Vector2 oldTouchVector = Vector3.zero;

	private float oldTouchDistance;

	private Vector2 newTouchPosition = Vector3.zero;

	private Vector2 newTouchVector = Vector3.zero;

	private float newTouchDistance;

	private Vector2 screen = Vector2.zero;

	/// <summary>
	/// Returns the direction of pos1→pos2 as 0–360° counter-clockwise from +x. Vector2.Angle is
	/// unsigned (0–180), so the cross product's sign detects the lower half: for (0,-1) the angle
	/// is 90, cross.z is 1, and the result is 270.
	/// </summary>
	private float Angle(Vector2 pos1, Vector2 pos2)
	{
		Vector2 lhs = pos2 - pos1;
		Vector2 rhs = new Vector2(1f, 0f);
		float angle = Vector2.Angle(lhs, rhs);
		if (Vector3.Cross(lhs, rhs).z > 0f)
		{
			angle = 360f - angle;
		}
		return angle;
	}

	private void Awake()
	{
		if (UnityEngine.Object.FindObjectsOfType<CSTouchCamera>().Length > 1)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		else
		{
			UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		}
	}

	public void InitCamerValue(Vector3 a_Pos, float a_MinValue, float a_MaxValue)
	{
		this.FinalPos = a_Pos;
		this.TargetPos = a_Pos;
		this.CenterPos = new Vector3(90f, 0f, 100f);
		this.HEIGHT_MIN = a_MinValue;
		this.HEIGHT_MAX = a_MaxValue;
		this.Init_StandardDirection();
	}

	private void Init_StandardDirection()
	{
		// (0.4,-0.4,-0.8) negated is (-0.4,0.4,0.8), and dropping y leaves the flat heading
		// (-0.4,0,0.8). Only its direction matters to Vector3.Angle and the cross sign.
		this.standardDirection = new Vector3(0.4f, -0.4f, -0.8f) * -1f;
		this.standardDirection.y = 0f;
	}

	public void MoveCamera()
	{
		this.ActiveCameraTouch = true;
	}

	private void InitCamera()
	{
		this._transform = base.transform;
		if (this._transform != null)
		{
			this._camera = base.GetComponent<Camera>();
		}
		this.ActiveCameraTouch = true;
	}

	private void OnEnable()
	{
		this.InitCamera();
	}

	public void CameraActStart(float a_Time, float a_Delay)
	{
		base.StartCoroutine(this._cameraActStart(a_Time, a_Delay));
	}

	/// <summary>
	/// After a_Delay seconds, tweens the zoom from its current value to 35 while rotating the
	/// camera's X angle to 45° over the same a_Time. Both tweens ease out together.
	/// </summary>
	private IEnumerator _cameraActStart(float a_Time, float a_Delay)
	{
		yield return new WaitForSeconds(a_Delay);
		if (this._camera == null)
		{
			this._camera = base.GetComponent<Camera>();
		}
		LeanTween.value(this._camera.gameObject, this.GetRatioCameraType(), 35f, a_Time).setEase(LeanTweenType.easeOutQuad).setOnUpdate(delegate(float val)
		{
			if (this._camera.orthographic)
			{
				this._camera.orthographicSize = val;
			}
			else
			{
				this._camera.fieldOfView = val;
			}
		});
		float AngleX = 45f;
		LeanTween.rotateX(this._camera.gameObject, AngleX, a_Time).setEase(LeanTweenType.easeOutQuad).setOnComplete(delegate
		{
		});
		yield break;
	}

	public void CameraActStart(float a_Time, float a_Delay, float a_MinValue)
	{
		base.StartCoroutine(this._cameraActStart(a_Time, a_Delay, a_MinValue));
	}

	private IEnumerator _cameraActStart(float a_Time, float a_Delay, float a_MinValue)
	{
		yield return new WaitForSeconds(a_Delay);
		if (this._camera == null)
		{
			this._camera = base.GetComponent<Camera>();
		}
		LeanTween.value(this._camera.gameObject, this.GetRatioCameraType(), a_MinValue, a_Time).setEase(LeanTweenType.easeOutQuad).setOnUpdate(delegate(float val)
		{
			if (this._camera.orthographic)
			{
				this._camera.orthographicSize = val;
			}
			else
			{
				this._camera.fieldOfView = val;
			}
		});
		yield break;
	}

	/// <summary>
	/// Starts true and is set false only when BoundCamera's tween completes. The pinch path can
	/// therefore bounce only after some BoundCamera call has finished, and BackBoundCamera acts
	/// only while the flag is true.
	/// </summary>
	private bool ActiveCameraBounce = true;

	/// <summary>
	/// Springs the zoom to HEIGHT_MIN + 4.5 over 0.5 s (14.3 when HEIGHT_MIN is 9.8), then clears
	/// ActiveCameraBounce so a later pinch to the minimum can bounce again.
	/// </summary>
	public void BoundCamera()
	{
		LeanTween.value(this._camera.gameObject, this.GetRatioCameraType(), this.HEIGHT_MIN + 4.5f, 0.5f).setEase(LeanTweenType.easeSpring).setOnUpdate(delegate(float val)
		{
			if (this._camera.orthographic)
			{
				this._camera.orthographicSize = val;
			}
			else
			{
				this._camera.fieldOfView = val;
			}
		}).setOnComplete(delegate
		{
			this.ActiveCameraBounce = false;
		});
	}

	private bool BackActiveCameraBounce = true;

	private Vector3 DirectionOK = Vector3.zero;

	/// <summary>
	/// Pulls the camera toward CenterPos when its zoom-scaled distance exceeds 150, with Ratio =
	/// zoom / HEIGHT_MAX. With HEIGHT_MAX 40 and zoom 20, Ratio is 0.5 and a camera 400 units away
	/// scores 200. It overshoots by 50 and moves (50+20)×0.5 = 35 units inward over 0.1 s. The flag
	/// is returned before the tween's callback can set it.
	/// </summary>
	public bool BackBoundCamera()
	{
		this.Ratio = this.GetRatioCameraType() / this.HEIGHT_MAX;
		float scaledDistance = Vector3.Distance(this.CenterPos, base.gameObject.transform.position) * this.Ratio;
		if (this.ActiveCameraBounce && scaledDistance > 150f)
		{
			// _camera is on this same GameObject, so this also stops zoom and rotation tweens
			// started on it.
			LeanTween.cancel(base.gameObject);
			this.BackActiveCameraBounce = false;
			Vector3 toCenter = this.CenterPos - base.gameObject.transform.position;
			toCenter.Normalize();
			this.Ratio = this.GetRatioCameraType() / this.HEIGHT_MAX;
			float overshoot = scaledDistance - 150f;
			Vector3 to = base.gameObject.transform.position + toCenter * (overshoot + 20f) * this.Ratio;
			LeanTween.move(base.gameObject, to, 0.1f).setEase(LeanTweenType.easeInOutQuad).setOnComplete(delegate
			{
				this.BackActiveCameraBounce = true;
			});
		}
		else
		{
			this.BackActiveCameraBounce = false;
		}
		return this.BackActiveCameraBounce;
	}

	public void LateUpdate()
	{
		if (TSingleton<CSSceneManager>.Instance.eCurrentScene == eGameScene.LOBBY || TSingleton<CSSceneManager>.Instance.eCurrentScene == eGameScene.GUILDAREA)
		{
			if (!this.ActiveCameraTouch)
			{
				return;
			}
			Touch[] touches = Input.touches;
			if (Input.touchCount == 0)
			{
				this.oldTouchPositions[0] = null;
				this.oldTouchPositions[1] = null;
			}
			if (Input.touchCount > 0)
			{
				// While touches are over the UI nothing is handled or updated, so the next handled
				// frame compares against the last position recorded.
				if (UICamera.isOverUI)
				{
					return;
				}
				// The one-finger pan answers only to finger ID 0; a single touch with any other ID
				// does nothing.
				if (Input.touchCount == 1 && touches[0].fingerId == 0)
				{
					if (touches[0].phase == TouchPhase.Began)
					{
						if (this.oldTouchPositions[0] == null)
						{
							this.oldTouchPositions[0] = new Vector2?(Input.GetTouch(0).position);
						}
						this.scrollVelocity = 0f;
					}
					else if (touches[0].phase == TouchPhase.Moved)
					{
						this.newTouchPosition = touches[0].position;
						if (this.oldTouchPositions[0] != null)
						{
							// old − new points against the finger's motion, so the scene appears
							// to follow the finger. Without a stored start point the step is zero.
							this.TestDir = this.oldTouchPositions[0].Value - this.newTouchPosition;
						}
						else
						{
							this.TestDir = Vector2.zero;
						}
						this.scrollDirection2 = new Vector3(this.TestDir.x, 0f, this.TestDir.y);
						this.MoveVector = base.transform.TransformDirection(this.scrollDirection2);
						this.tempPosition = base.transform.position;
						// The pixel step, mapped from screen x/y to local x/z, is scaled by zoom /
						// pixelHeight × 4. For example, 50 px at zoom 40 on a 1000 px-high view
						// moves 50 × 0.16 = 8 units.
						this.tempPosition += this.MoveVector * (this.GetRatioCameraType() / this._camera.pixelHeight * 2f) * 2f;
						this.DirectionOK = this.tempPosition - base.transform.position;
						this.DirectionOK.Normalize();
						// In perspective mode the height is restored, because a tilted camera's
						// local z has a vertical part.
						if (!this._camera.orthographic)
						{
							float y = base.transform.position.y;
							this.tempPosition.y = y;
						}
						base.transform.position = this.tempPosition;
						this.oldTouchPositions[0] = new Vector2?(this.newTouchPosition);
						// Speed is half the frame's pixel motion per second; a value at or below
						// 100 is zeroed.
						this.scrollVelocity = touches[0].deltaPosition.magnitude * 0.5f / touches[0].deltaTime;
						if (this.scrollVelocity <= this.minimumScrollVelocity)
						{
							this.scrollVelocity = 0f;
						}
					}
					else if (touches[0].phase == TouchPhase.Ended)
					{
						this.timeTouchPhaseEnded = Time.time;
						this.oldTouchPositions[0] = null;
					}
				}
				else if (Input.touchCount == 2)
				{
					// Until both fingers have stored positions, a frame only records them and
					// their separation, so zoom and twist start on the next frame.
					if (this.oldTouchPositions[0] == null || this.oldTouchPositions[1] == null)
					{
						if (this.oldTouchPositions[0] == null)
						{
							this.oldTouchPositions[0] = new Vector2?(Input.GetTouch(0).position);
						}
						if (this.oldTouchPositions[1] == null)
						{
							this.oldTouchPositions[1] = new Vector2?(Input.GetTouch(1).position);
						}
						this.oldTouchVector = this.oldTouchPositions[0].Value - this.oldTouchPositions[1].Value;
						this.oldTouchDistance = this.oldTouchVector.magnitude;
					}
					else if (touches[0].phase == TouchPhase.Moved && touches[1].phase == TouchPhase.Moved)
					{
						Vector2 screenSize = new Vector2((float)this._camera.pixelWidth, (float)this._camera.pixelHeight);
						Vector2[] touchPositions = new Vector2[]
						{
							touches[0].position,
							touches[1].position
						};
						Vector2 touchVector = touchPositions[0] - touchPositions[1];
						float magnitude = touchVector.magnitude;
						// Zoom scales by previous / current finger distance. Spreading from 200 px
						// to 250 px multiplies it by 0.8 (40 → 32, zooming in). The result is then
						// clamped to [HEIGHT_MIN, HEIGHT_MAX].
						if (!this._camera.orthographic)
						{
							this._camera.fieldOfView *= this.oldTouchDistance / magnitude;
							this._camera.fieldOfView = Mathf.Clamp(this.GetRatioCameraType(), this.HEIGHT_MIN, this.HEIGHT_MAX);
							if (this._camera.fieldOfView == this.HEIGHT_MIN && !this.ActiveCameraBounce)
							{
								this.ActiveCameraBounce = true;
								this.BoundCamera();
							}
						}
						else
						{
							this._camera.orthographicSize *= this.oldTouchDistance / magnitude;
							this._camera.orthographicSize = Mathf.Clamp(this._camera.orthographicSize, this.HEIGHT_MIN, this.HEIGHT_MAX);
							if (this._camera.orthographicSize == this.HEIGHT_MIN && !this.ActiveCameraBounce)
							{
								this.ActiveCameraBounce = true;
								this.BoundCamera();
							}
						}
						this.oldTouchPositions[0] = new Vector2?(touchPositions[0]);
						this.oldTouchPositions[1] = new Vector2?(touchPositions[1]);
						this.oldTouchVector = touchVector;
						this.oldTouchDistance = magnitude;
						Touch firstTouch = Input.GetTouch(0);
						Touch secondTouch = Input.GetTouch(1);
						this.turnAngle = this.Angle(firstTouch.position, secondTouch.position);
						// The previous angle comes from each position minus its deltaPosition.
						// DeltaAngle returns the signed shortest difference, so 350° → 10° counts
						// as +20°.
						float previousAngle = this.Angle(firstTouch.position - firstTouch.deltaPosition, secondTouch.position - secondTouch.deltaPosition);
						this.turnAngleDelta = Mathf.DeltaAngle(previousAngle, this.turnAngle);
						if (Mathf.Abs(this.turnAngleDelta) > this.minTurnAngle)
						{
							this.turnAngleDelta *= this.pinchTurnRatio;
						}
						else
						{
							this.turnAngle = (this.turnAngleDelta = 0f);
						}
						if (Mathf.Abs(this.turnAngleDelta) > 0f)
						{
							Vector3 eulerAngles = Vector3.zero;
							eulerAngles.z = this.turnAngleDelta;
							if (this._camera != null)
							{
								// The pivot lies 195 units along the camera's forward axis;
								// currentDirection is the flat pivot-to-camera vector.
								Vector3 pivot = this._camera.transform.position + this._camera.transform.forward.normalized * 195f;
								this.currentDirection = this._camera.transform.position - pivot;
								this.currentDirection.y = 0f;
								// This is the signed heading from standardDirection, positive when
								// cross.y > 0. The twist is added to it and the sum is clamped to
								// ±LimitAngle.
								float headingAngle = Vector3.Angle(this.standardDirection, this.currentDirection) * ((Vector3.Cross(this.standardDirection, this.currentDirection).y <= 0f) ? -1f : 1f);
								float clampedAngle = Mathf.Clamp(headingAngle + eulerAngles.z, -1f * this.LimitAngle, this.LimitAngle);
								// At a limit, the camera turns exactly the remaining angle.
								// Otherwise it turns the twist × smoothDeltaTime × 90, about 1.5×
								// the twist at 60 fps.
								if (clampedAngle == -1.0 * (double)this.LimitAngle || clampedAngle == this.LimitAngle)
								{
									eulerAngles.z = clampedAngle - headingAngle;
									this._transform.RotateAround(pivot, Vector3.up, eulerAngles.z);
								}
								else
								{
									eulerAngles.z = clampedAngle - headingAngle;
									this._transform.RotateAround(pivot, Vector3.up, eulerAngles.z * Time.smoothDeltaTime * 90f);
								}
							}
						}
					}
					else if (touches[0].phase == TouchPhase.Ended)
					{
						// Lifting either finger clears its slot, so the gesture reseeds when two
						// fingers are down again.
						this.oldTouchPositions[0] = null;
					}
					else if (touches[1].phase == TouchPhase.Ended)
					{
						this.oldTouchPositions[1] = null;
					}
				}
			}
		}
	}
}

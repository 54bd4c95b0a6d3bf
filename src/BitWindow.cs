// Stand-in for Bitverse Unity GUI's BitWindow: a container holding every control of one window, keyed by id.
using UnityEngine;
using Bitverse.Unity.Gui;

/// <summary>
/// A window container that draws its children, keeps its scale, depth and mode, remembers the
/// location it had at Awake, and plays an optional clip on create and on destroy.
/// </summary>
public class BitWindow : BitContainerControl {
	public AudioClip CreateAudioClip;
	public AudioClip DestroyAudioClip;
	[SerializeField] private float _xWindowScale = 1f;
	[SerializeField] private float _yWindowScale = 1f;

	public float XWindowScale { get { return _xWindowScale; } set { _xWindowScale = value; } }
	public float YWindowScale { get { return _yWindowScale; } set { _yWindowScale = value; } }
	public GUIMode FormMode { get; set; }
	public GUIDepth WindowDepth { get; set; }
	public bool IsStatic { get; set; }
	public Point OriginLocation { get; private set; }
	public Point StaticInitLocation { get; set; }
	public long VarkeyValue { get; set; }

	protected override void Awake() {
		base.Awake();
		// Location as it stands at Awake; only this line sets OriginLocation, so later moves leave
		// it unchanged.
		OriginLocation = Location;
	}

	public override string GetTypeName() {
		return "Window";
	}

	public void SetFocus() {
		IsFocus = true;
	}

	public override void DoDraw() {
		DrawChildren();
	}

	public void PlayAudioOnCreate() {
		PlayOnce(CreateAudioClip);
	}

	public void PlayAudioOnDestroy() {
		PlayOnce(DestroyAudioClip);
	}

	private static void PlayOnce(AudioClip clip) {
		// A window with no clip set plays nothing.
		if (clip == null) return;
		GameObject go = new GameObject("One shot audio");
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = clip;
		source.Play();
		// The temporary audio object is destroyed once the clip's length in seconds has passed.
		Destroy(go, clip.length);
	}
}

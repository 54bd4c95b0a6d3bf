/*
 * Plays one randomly chosen clip from CreateSound at Start through an AudioSource that
 * CSSoundController adds, and removes that component after a non-looping clip ends.
 */
using UnityEngine;

public class OnCreatePlaySound : MonoBehaviour {

	[SerializeField]
	AudioClip[] CreateSound;
	
	
	// Use this for initialization
	void Start () {
		if( CreateSound != null && CreateSound.Length > 0 ) {
			// 여러개의 사운드중에서 하나 뽑기
			int soundIndex = UnityEngine.Random.Range( 0, CreateSound.Length );
			AudioClip clip = CreateSound[soundIndex];
			
			AudioSource source = CSSoundController.Instance.AddAudioSource(this.gameObject);
			source.clip = clip;
			source.Play();
            
            if (source.loop == false)
                Destroy(source, source.clip.length);
		}
		
	}
}

/*
 * Plays a full-screen handheld movie, then removes this player's own clone through the asset
 * manager under the "Internal/Movie/MoviePlayer" key. PlayMovie starts a coroutine that plays the
 * file and destroys the clone after two end-of-frame waits, while the cancel button destroys it at
 * once.
 */
using UnityEngine;
using System.Collections;

public class MoviePlayer : MonoBehaviour
{

    void Start()
    {
        // Hooks the CancelBtn child's click to OnClickCancel when the component starts.
        EventDelegate.Add(UtilHelper.Find<UIButton>(transform, "CancelBtn").onClick, OnClickCancel);
    }

    void OnClickMovie()
    {
        UITexture texture = UtilHelper.Find<UITexture>(transform, "Texture");
        if (texture != null)
        {
            Handheld.PlayFullScreenMovie("Intro_Movie.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
        }
    }

    void OnClickCancel()
    {
        TSingleton<CS2DAssetManager>.Instance.DestroyClone("Internal/Movie/MoviePlayer", gameObject.name); 
    }

    public void PlayMovie(string filename)
    {
        UITexture texture = UtilHelper.Find<UITexture>(transform, "Texture");
        if (texture != null)
        {
            // The coroutine is started by name, so the filename arrives as its url argument.
            StartCoroutine("PlayPhoneMovie", filename);
        }
    }

    public void SetTexture(string path)
    {
        UITexture texture = UtilHelper.Find<UITexture>(transform, "Texture");
        if (texture != null)
            texture.mainTexture = Resources.Load<Texture>(path);
    }

    IEnumerator PlayPhoneMovie(string url)
    {
        Handheld.PlayFullScreenMovie(url, Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);

        // Unity pauses while the movie plays, so this wait resumes only after playback ends.
        yield return new WaitForEndOfFrame();

        // and then wait one more frame to ensure the game screen has been drawn
        yield return new WaitForEndOfFrame();

        Debug.Log("Video playback completed.");

        TSingleton<CS2DAssetManager>.Instance.DestroyClone("Internal/Movie/MoviePlayer", gameObject.name); 
    }
}

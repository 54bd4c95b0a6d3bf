/*
 * Plays a short touch reaction on a CSObjectSprite: a melee cast animation for the length of its
 * clip, then the stand animation. Update turns each newly begun touch into a raycast and sends
 * OnMouseDown to whatever collider was hit, so touch and mouse input end in the same handler.
 */
using UnityEngine;
using System.Collections;

public class CSCharacterInteraction : MonoBehaviour
{
    private CSObjectSprite _objectSprite;

    bool isPlaying = false;


    void Start()
    {
        _objectSprite = GetComponent<CSObjectSprite>();
    }

    void Update()
    {
        RaycastHit hit = new RaycastHit();

        for (int i = 0; i < Input.touchCount; ++i)
        {
            if (Input.GetTouch(i).phase.Equals(TouchPhase.Began))
            {
                // Construct a ray from the current touch coordinates
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
                if (Physics.Raycast(ray, out hit))
                {
                    hit.transform.gameObject.SendMessage("OnMouseDown");
                }
            }
        }
    }

    void OnMouseDown()
    {
        // isPlaying blocks restarts until the reaction ends, so taps during it are ignored.
        if (!isPlaying)
        {
            StopCoroutine("TouchAction");
            StartCoroutine("TouchAction");
        }
    }

    IEnumerator TouchAction()
    {
        isPlaying = true;

        string touchAniStr = "MeleeAtkCast_01";
        string standAniStr = "Stand_01";

        UVAnimation anim = _objectSprite.Sprite.GetAnim(touchAniStr);
        // The wait is the clip's frame count divided by its frame rate, so the stand pose follows
        // once the cast frames have run.
        float duration = anim.GetFrameCount() / anim.framerate;

        _objectSprite.PlayAnim(touchAniStr);
        yield return new WaitForSeconds(duration);
        _objectSprite.PlayAnim(standAniStr);
        yield return null;

        isPlaying = false;
    }
}

/*
 * Moves and shakes whichever camera was handed to SetCamera by starting iTween tweens on its
 * GameObject, each with its own duration and start delay. SetCamera must be called first, since
 * every public method reads m_Camera.gameObject.
 */
using UnityEngine;

public class CSBattleCameraDirector : MonoBehaviour {

  private Camera m_Camera;


  public void SetCamera(Camera cam)
  {
    m_Camera = cam;
  }

  public void SetPosition(float posX, float time, float delay)
  {
    ActionMovePosition(m_Camera.gameObject, posX, time, delay);
  }
  public void SetPosition(Vector3 pos, float time, float delay)
  {
    ActionMovePosition(m_Camera.gameObject, pos, time, delay);
  }

  public void SetEffectScale(float size, float time, float delay)
  {
    ActionEffectShakeScale(m_Camera.gameObject, size, time, delay);
  }

  public void SetEffectShake(float angle, float time, float delay)
  {
    ActionEffectShakeRotation(m_Camera.gameObject, angle, time, delay);
  }

  void ActionMovePosition(GameObject obj, float posX, float time, float delay)
  {        
    // Only x is tweened, so y and z keep their current values; linear easing keeps the pan speed
    // constant.
    iTween.MoveTo(obj, iTween.Hash("x", posX, "easeType", "linear", "time", time, "delay", delay));        
  }

  void ActionMovePosition(GameObject obj, Vector3 pos, float time, float delay)
  {
    iTween.MoveTo(obj, iTween.Hash("x", pos.x, "y", pos.y, "z", pos.z, "easeType", "linear", "time", time, "delay", delay));
  }

  void ActionEffectShakeScale(GameObject obj, float size, float time, float delay)
  {
    // The same size is used on x and y, and the pingPong loop type makes the shake run back and
    // forth repeatedly.
    iTween.ShakeScale(obj, iTween.Hash("x", size, "y", size, "time", time, "delay",delay, "loopType", "pingPong"));
  }

  void ActionEffectShakeRotation(GameObject obj, float angle, float time, float delay)
  {
    iTween.ShakeRotation(obj, iTween.Hash("z", angle, "time", time, "delay", delay));    
  }

  void ActionEffectPunchScale(GameObject obj, float size, float time, float delay)
  {
    iTween.PunchScale(obj, iTween.Hash("x", size, "y", size, "time", time, "delay",delay));
  }

}

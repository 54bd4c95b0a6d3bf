/*
 * Spawns bird particle flocks that fly across the 3D scene. LoadBirdData must run first, because
 * CreateBirds does nothing while the prefab is null. StartSpawnBirds then calls CreateBirdByTime
 * at once and every 15 seconds, until the component is disabled or destroyed. Each flock starts at
 * x 250 with a random z and tweens toward a point _distance units along negative x.
 */
using UnityEngine;

public class CSBirdSpawner : MonoBehaviour {

    GameObject m_Birds;

    // 새들이 출몰하는 원뿔의 방향
    Vector3 _spawnCenter = new Vector3(90,0,100);
    /// <summary>
    /// CreateBirds reads only the y component of this value, as the spawn height.
    /// </summary>
    public Vector3 CenterPos
    {
        get { return _spawnCenter; }
        set { _spawnCenter = value; }
    }

    float _distance = 580;
    public float Distance
    {
        get { return _distance; }
        set { _distance = value; }
    }

    public void LoadBirdData()
    {
        // 새 파티클 미리 로드
        if (m_Birds == null)
        {
            m_Birds = Resources.Load<GameObject>("Internal/Effect/Birds_8-25");

            if (m_Birds != null)
                m_Birds.transform.position = new Vector3(0, 1000f, 0);
        }
    }

    public void StartSpawnBirds()
    {
        InvokeRepeating("CreateBirdByTime", 00f, 15f);
    }

    public void OnDestroy()
    {
        if (IsInvoking("CreateBirdByTime"))
        {
            CancelInvoke("CreateBirdByTime");
        }
    }

    public void OnDisable()
    {
        if (IsInvoking("CreateBirdByTime"))
        {
            CancelInvoke("CreateBirdByTime");
        }
    }
    
    public void CreateBirdByTime()
    {
        CreateBirds();
    }

    public void CreateBirds()
    {
        // 2D벡터로부터 3D 벡터의 스폰지점 만들기
        Vector2 randomPos = new Vector3(250f, Random.Range(0f, 250f));
        Vector3 spawnPos = new Vector3(randomPos.x, _spawnCenter.y, randomPos.y);

        Vector3 wPos = -Vector3.right;        
        
        // With the default distance 580 and spawn x 250, the end point is at x -330 with z
        // unchanged, and its height is re-rolled between 80 and 150.
        Vector3 eyePos = spawnPos + (wPos * _distance);
        eyePos.y = Random.Range(80f, 150f);

        if (m_Birds != null)
        {
            GameObject obj = Object.Instantiate(m_Birds) as GameObject;

            if (obj != null)
            {
                obj.layer = LayerMask.NameToLayer("3DLayer");
                obj.transform.rotation = Quaternion.LookRotation(eyePos - spawnPos);
                obj.transform.position = spawnPos;

                ParticleSystem particle = obj.GetComponent<ParticleSystem>();

                float birdSpeed = Random.Range(28f, 33f);
                // birdSpeed is used as the tween duration in seconds, 28 to 33, and the clone is
                // destroyed when the tween finishes.
                LeanTween.move(obj, eyePos, birdSpeed).setEase(LeanTweenType.easeOutQuad).setDestroyOnComplete(true);
            }
        }
    }
}

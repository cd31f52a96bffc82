using UnityEngine;

/// <summary>
/// The gameplay scene's pool of the rank skill's rockets (bulletSkillRocket: copies of the inactive rocket).
/// </summary>
public class ObjectPoolerManager : MonoBehaviour
{
    public static ObjectPoolerManager Instance;

    public GameObject rocket;
    public Pool<Transform> bulletSkillRocket;

    private void Awake()
    {
        Instance = this;
        bulletSkillRocket = new Pool<Transform>(rocket.transform);
    }
}

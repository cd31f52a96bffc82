using UnityEngine;

/// <summary>
/// An item an enemy dropped (type 0-6), shown where the enemy died (GameManager's item pool).
/// </summary>
public class Itemcontroller : MonoBehaviour
{
    public int type;

    public void SetInfo(int type, Vector3 pos)
    {
        this.type = type;
        transform.position = pos;
        gameObject.SetActive(true);
    }
}

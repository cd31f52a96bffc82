/*
 * Hooks the player's Spine plane into MyPlaneController and, for Plane9 outside Normal levels,
 * widens its laser according to the controller's level.
 */
using UnityEngine;
using Spine.Unity;

public class SpineCharacter : MonoBehaviour {

    #region Inspector
    public Transform laserPlane9;
    [SpineAnimation]
    public string level1Anim;

    [SpineAnimation]
    public string level2Anim;
    #endregion

    SkeletonAnimation skeleton;

    private void Awake()
    {
        // Needs MyPlaneController.instance to be set before this Awake runs, and a
        // CapsuleCollider2D on this object.
        MyPlaneController.instance.colliderPlayer = gameObject.GetComponent<CapsuleCollider2D>();
        skeleton = GetComponent<SkeletonAnimation>();
    }

    private void Start()
    {
        if (Constants.currentLevel == Constants.Level.Normal) return;

        if (Constants.currentPlane == Constants.PlaneName.Plane9)
        {
            // Levels 4 to 6 get X scale 0.8, level 7 and above get 1.2; lower levels keep the
            // prefab scale.
            if(MyPlaneController.instance.level >= 4 && MyPlaneController.instance.level <= 6)
            {
                laserPlane9.localScale = new Vector3(0.8f, 0.75f, 1f);
            }

            if(MyPlaneController.instance.level >= 7)
            {
                laserPlane9.localScale = new Vector3(1.2f, 0.75f, 1f);
            }
        }
    }
}

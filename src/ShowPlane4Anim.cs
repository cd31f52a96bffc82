/*
 * Plays a timed upgrade sequence on a plane preview: while this plane is the selected one, it
 * fires the upgrade trigger on all three animators every changeAnimTime seconds, up to
 * upgradeMaxTime times per enable.
 */
using UnityEngine;

public class ShowPlane4Anim : ShowPlaneAnim {
    private float timer;
    private int currentUpgrade;
    [SerializeField]
    private int upgradeMaxTime = 3;

    private float changeAnimTime = 3f;

    private void OnEnable()
    {
        skeleton.SetBool("isReturn", false);
        skeleton1.SetBool("isReturn", false);
        skeleton2.SetBool("isReturn", false);
        currentUpgrade = 0;
        timer = 0;
    }

    private void Update()
    {
        timer += Time.deltaTime;
        // timer keeps running while another plane is selected, so if this plane becomes current
        // after more than 3 seconds, the first trigger fires on that same frame.
        if (id == (int)Constants.currentPlane && currentUpgrade < upgradeMaxTime && timer > changeAnimTime)
        {
            skeleton.SetTrigger("upgrade");
            skeleton1.SetTrigger("upgrade");
            skeleton2.SetTrigger("upgrade");
            currentUpgrade++;
            timer = 0f;
        }
    }
}

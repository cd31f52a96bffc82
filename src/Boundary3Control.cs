/*
 * Disables the collider of tagged bullets that enter this trigger, so they stop registering hits.
 */
using UnityEngine;

public class Boundary3Control : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "danta")
        {
            other.gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }
        if (other.tag == "dandich2")
        {
            other.gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }
        if (other.tag == "dandich")
        {
            // dandich bullets use a circle collider, so that type is looked up instead.
            other.gameObject.GetComponent<CircleCollider2D>().enabled = false;
        }
    }
}

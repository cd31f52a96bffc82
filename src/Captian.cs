/*
 * Plain holder for four integer stats with public get and set.
 */
using UnityEngine;

public class Captian : MonoBehaviour
{
    public int att { get; set; }
    public int def { get; set; }
    public int energy { get; set; }
    public int score { get; set; }
}

// Stand-in for the ProgressBar asset's ProgressBarBehaviour: the bar's value in percent (plain state).
using UnityEngine;

namespace ProgressBar
{
    public class ProgressBarBehaviour : MonoBehaviour
    {
        public float Value { get; set; }
    }
}

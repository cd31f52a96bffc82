using UnityEngine;
using UnityEngine.UI;

public class TipControl : MonoBehaviour {
    private int random;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

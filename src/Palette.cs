using UnityEngine;

/// <summary>
/// Has no behaviour and only marks objects it is attached to.
/// </summary>
public class Palette : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

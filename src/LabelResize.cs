/*
 * Keeps this label's x position to the right of its parent, offset in proportion to the label's
 * text length.
 */
using UnityEngine;

public class LabelResize : MonoBehaviour {

	private int size;
	// Use this for initialization
	void Start () {
		if (size!=GetComponent<MLabel>().text.Length){
			size = GetComponent<MLabel>().text.Length;

			Vector3 v = gameObject.transform.position;
			// For example, 4 characters and a parent at x = 1 give 0.6 + 1 + 0.6 = 2.2.
			v.x = 0.15f*size + transform.parent.transform.position.x+0.6f;
			gameObject.transform.position = v;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// This value is only applied when the text length has changed.
		Vector3 v = gameObject.transform.position;
		v.x = 0.15f*size + transform.parent.transform.position.x+0.6f;

		if (size!=GetComponent<MLabel>().text.Length){
			size = GetComponent<MLabel>().text.Length;
			v.x = 0.15f*size + transform.parent.transform.position.x+0.6f;
			gameObject.transform.position = v;
		}
	}
}

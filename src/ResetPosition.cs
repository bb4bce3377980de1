using UnityEngine;

public class ResetPosition : MonoBehaviour {

	private RectTransform rect;
	// Use this for initialization
	void Start () {
		rect = GetComponent<RectTransform>();
		// Snaps the UI element onto its anchors once, at start.
		rect.anchoredPosition = Vector2.zero;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

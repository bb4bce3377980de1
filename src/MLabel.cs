using UnityEngine;

/// <summary>
/// A text label; the text is empty until it is set.
/// </summary>
public class MLabel : MonoBehaviour {
	public string text = "";
}

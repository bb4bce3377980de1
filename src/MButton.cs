using UnityEngine;

/// <summary>
/// Calls onClick with itself when it is clicked.
/// </summary>
public class MButton : MonoBehaviour {
	public delegate void Func(MButton target);
	public Func onClick;

	void OnMouseDown () {
		if (onClick != null) {
			onClick(this);
		}
	}
}

using UnityEngine;

/// <summary>
/// Marks an editor nail; Tex is the renderer of its painted layer, the child Drawable.
/// </summary>
public class MainNail : MonoBehaviour {
	public SpriteRenderer Tex;
}

/*
 * Holds the gradient sprites that GradientPalette picks by button index.
 */
using UnityEngine;

public class Gradient : MonoBehaviour {
	public Sprite[] Gradients; 
}

using UnityEngine;

/// <summary>
/// A sprite's scale, world size, position and alpha, read and set through its transform and its
/// SpriteRenderer.
/// </summary>
public class MSprite : MonoBehaviour {

	public float scaleX {
		get { return transform.localScale.x; }
		set { Vector3 s = transform.localScale; s.x = value; transform.localScale = s; }
	}

	public float scaleY {
		get { return transform.localScale.y; }
		set { Vector3 s = transform.localScale; s.y = value; transform.localScale = s; }
	}

	// World size: with scale 1 this is the unscaled sprite size.
	public float width {
		get { return GetComponent<Renderer>().bounds.size.x; }
	}

	public float height {
		get { return GetComponent<Renderer>().bounds.size.y; }
	}

	public float x {
		get { return transform.position.x; }
		set { Vector3 p = transform.position; p.x = value; transform.position = p; }
	}

	public float y {
		get { return transform.position.y; }
		set { Vector3 p = transform.position; p.y = value; transform.position = p; }
	}

	public float alpha {
		get { return GetComponent<SpriteRenderer>().color.a; }
		set { SpriteRenderer r = GetComponent<SpriteRenderer>(); Color c = r.color; c.a = value; r.color = c; }
	}
}

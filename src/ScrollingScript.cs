/*
 * Scrolls this object each frame at the player's absolute horizontal speed along direction, and
 * can move BackCamera by the same amount. In looping mode, Start sorts the rendered children from
 * left to right, sizes them to cover the view and lays them end to end. Update then moves the
 * leftmost child after the rightmost once BackCamera can no longer see it.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class ScrollingScript : MonoBehaviour {

	public bool isLinkedToCamera = false;
	public bool isLooping = false;
	
	List<Transform> backgroundPart;
	public Vector2 speed = new Vector2(10, 10);
	public Vector2 direction = new Vector2(0, 1);

	public virtual void Start () {
		if (isLooping) {
			backgroundPart = new List<Transform>();

			// Only children that have a Renderer become scrolling parts.
			for (int i=0; i<transform.childCount; i++) {
				Transform child = transform.GetChild(i);

				if (child.GetComponent<Renderer>() != null) {
					backgroundPart.Add(child);
				}
			}

			// Sorting by x makes index 0 the leftmost part.
			backgroundPart = backgroundPart.OrderBy(
				t => t.position.x
				).ToList();

			// The first part is sized to cover the view area, and the loop below copies its scale
			// to every other part.
			MSprite comp = backgroundPart[0].GetComponent<MSprite>();
			comp.scaleY = comp.scaleX = 1;
			comp.scaleY = comp.scaleX = Mathf.Max(MApplication.instance.worldViewArea.width / comp.width, MApplication.instance.worldViewArea.height / comp.height);
			comp.x = MApplication.instance.worldViewArea.x + MApplication.instance.worldViewArea.width  * 0.5f;
			comp.y = MApplication.instance.worldViewArea.y + MApplication.instance.worldViewArea.height * 0.5f;
			comp.alpha = 1f;
			for (int i = 0; i < backgroundPart.Count; i++)
			{
				MSprite partSprite = backgroundPart[i].GetComponent<MSprite>();
				float scale = backgroundPart[0].GetComponent<MSprite>().scaleX;
				backgroundPart[i].GetComponent<MSprite>().scaleY = scale;
				partSprite.scaleX = scale;
			}

			//Fix for background gap
			for (int i = 0; i < backgroundPart.Count - 1; ++i)
			{
				Transform background = backgroundPart[i];
				var backgroundPos = background.transform.position;
				var backgroundSize = background.GetComponent<Renderer>().bounds.max - background.GetComponent<Renderer>().bounds.min;
				// Each part is placed directly after the previous one using its bounds width, and
				// all parts share the first part's z.
				backgroundPart[i + 1].position = new Vector3(backgroundPos.x + backgroundSize.x, background.position.y, backgroundPart[0].position.z);
			}
		}
	}
	
	public virtual void Update () {
		// The inspector speed is replaced every frame; y is zero, so only horizontal movement
		// happens, and an object tagged Player with a Rigidbody2D must exist.
		speed = new Vector2(Mathf.Abs(GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>().velocity.x)*1, 0);
		Vector3 movement = new Vector3 (
			speed.x * direction.x,
			speed.y * direction.y,
			0);
		
		// Scaling by the frame time makes the movement per second rather than per frame.
		movement *= Time.deltaTime;
		transform.Translate(movement);

		if(isLinkedToCamera) {
			GameObject.Find("BackCamera").GetComponent<Camera>().transform.Translate(movement);
		}

		if (isLooping) {
			Transform firstChild = backgroundPart.FirstOrDefault();
			
			if (firstChild != null) {
				if (firstChild.GetComponent<Renderer>().IsVisibleFrom(GameObject.Find("BackCamera").GetComponent<Camera>()) == false) {
					Transform lastChild = backgroundPart.LastOrDefault();
					var lastChildPosition = lastChild.transform.position;
					var lastChildSize = lastChild.GetComponent<Renderer>().bounds.max - lastChild.GetComponent<Renderer>().bounds.min;

					// This reads the z of the second part, so looping needs at least two parts.
					firstChild.position = new Vector3(lastChildPosition.x + lastChildSize.x, firstChild.position.y, backgroundPart[1].position.z);
					// Removing and re-adding rotates the list, so index 0 stays the leftmost part.
					backgroundPart.Remove(firstChild);
					backgroundPart.Add(firstChild);
				}
			}
		}
	}
}

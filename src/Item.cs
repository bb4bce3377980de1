/*
 * Keeps a sprite attached to a parent object at a position stored as fractions of the parent's
 * renderer bounds, so SetToPosition can place it again after the parent moves or resizes. SetItem
 * must run first, because it sets Nail, which dragging reads.
 */
using UnityEngine;

public class Item : MonoBehaviour {
	public GameObject Nail;
	public Vector2 RelativePos;

	public void SetItem(GameObject parentObj, Vector2 pos, Sprite sprite) {
		this.GetComponent<Renderer>().sortingLayerName = parentObj.GetComponent<Renderer>().sortingLayerName;
		this.GetComponent<Renderer>().sortingOrder = parentObj.GetComponent<Renderer>().sortingOrder + 3;
		this.GetComponent<SpriteRenderer>().sprite = sprite;
		RelativePos = pos;
		Nail = parentObj;
		SetToPosition(parentObj);
	}
	
	public void WritePosition(GameObject parentObj) {
		// Example: bounds min.x 2 and width 4 with the item at x 3 give relX 0.25, and
		// SetToPosition maps 0.25 back to 2 + 4*0.25 = 3.
		float relX = (this.transform.position.x-parentObj.GetComponent<Renderer>().bounds.min.x)/parentObj.GetComponent<Renderer>().bounds.size.x;
		float relY = (this.transform.position.y-parentObj.GetComponent<Renderer>().bounds.min.y)/parentObj.GetComponent<Renderer>().bounds.size.y;
		RelativePos = new Vector2(relX, relY);
	}
	
	public void SetToPosition(GameObject parentObj) {
		float posX = parentObj.GetComponent<Renderer>().bounds.min.x + parentObj.GetComponent<Renderer>().bounds.size.x*RelativePos.x;
		float posY = parentObj.GetComponent<Renderer>().bounds.min.y + parentObj.GetComponent<Renderer>().bounds.size.y*RelativePos.y;
		this.transform.position = new Vector3(posX, posY, this.transform.position.z);
	}
	
	void OnMouseDrag() {
		Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// The item follows the cursor only inside the parent's bounds shrunk by a fifth of its
		// width on each side and by 0.5 units at top and bottom; elsewhere it stays put.
		if (mousePos.x > Nail.GetComponent<Renderer>().bounds.min.x + Nail.GetComponent<Renderer>().bounds.size.x/5 && mousePos.x < Nail.GetComponent<Renderer>().bounds.max.x - Nail.GetComponent<Renderer>().bounds.size.x/5) {
			if (mousePos.y > Nail.GetComponent<Renderer>().bounds.min.y + 0.5f && mousePos.y < Nail.GetComponent<Renderer>().bounds.max.y - 0.5f) {
				this.transform.position = new Vector3(mousePos.x, mousePos.y, this.transform.position.z);
			}
		}
	}
}

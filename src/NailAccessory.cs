/*
 * Lets the player drag this accessory inside an inner region of the nail while the game is in the
 * Item state. It moves OnMainScreen by 3.2 times each drag step.
 */
using UnityEngine;

public class NailAccessory : MonoBehaviour {
	public GameObject Nail;
	public GameObject OnMainScreen;
	private Vector2 _prevPos;
	private Game _game;
	
	// Use this for initialization
	void Awake () {
		_game = GameObject.FindGameObjectWithTag("GameController").GetComponent<Game>();
	}
	void Start () {
		
	}


	void OnMouseDrag(){
		if(_game.State != GameState.Item) return;
			
		Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		
		// Horizontal margins are a fifth of the nail's width on each side, and vertical margins
		// are 0.5 world units.
		if (mousePos.x <= Nail.GetComponent<Renderer>().bounds.min.x + Nail.GetComponent<Renderer>().bounds.size.x/5)
			return;
		
		if (mousePos.x >= Nail.GetComponent<Renderer>().bounds.max.x - Nail.GetComponent<Renderer>().bounds.size.x/5)
			return;
		
		if (mousePos.y <= Nail.GetComponent<Renderer>().bounds.min.y + 0.5f )
			return;
		
		if (mousePos.y >= Nail.GetComponent<Renderer>().bounds.max.y -  0.5f )
			return;

		_prevPos = transform.localPosition;
		
		// 400 is added to z so the object keeps a depth rather than taking the camera's.
		transform.position = Camera.main.ScreenToWorldPoint (Input.mousePosition) + new Vector3(0,0,400);
		// The step is measured in local space from the position before this move.
		Vector2 currentOffset = transform.localPosition - new Vector3( _prevPos.x,_prevPos.y);
		
		OnMainScreen.transform.Translate(currentOffset*3.2f);
	}


	// Update is called once per frame
	void Update () {
	
	}
}

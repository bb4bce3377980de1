/*
 * When pressed, records this button's nail, accessory container and drawable in Game, then calls
 * OnNailClick.
 */
using UnityEngine;
using UnityEngine.UI;

public class NailButton : MonoBehaviour {

	private Game _game;
	private Image _drawable;
	private Image _gradient;

	void OnMouseDown () {
		// OneNail needs a child with exactly this object's name.
		_game.CurrentNail = _game.OneNail.transform.FindChild(gameObject.name).GetComponent<MainNail>();

		_game.MainScreenCurrentNailAccContainer = transform.FindChild("AccContainer").gameObject;
		_game.MainScreenCurrentNail = gameObject;
		_game.MainScreenCurrentNailDrawable = transform.FindChild("Drawable").gameObject;
		_game.OnNailClick();
	}
	
	void Awake () {
		_game = GameObject.FindGameObjectWithTag("GameController").GetComponent<Game>();
		_gradient = GetComponent<Image>();
		_drawable = transform.FindChild("Drawable").GetComponent<Image>();
		
	}
	void Start () {

	}
	void Update(){

	}
}

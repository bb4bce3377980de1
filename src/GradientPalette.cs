/*
 * Runs the paged gradient picker in the same way as the draw palette: three pages of twelve
 * buttons are wired in Awake and hidden in Start. A button press calls ChooseGradient, which shows
 * the chosen gradient sprite on both the edited nail and its main-screen copy. It also turns
 * drawing off and sets the Game state to Gradient.
 */
using UnityEngine;
using UnityEngine.UI;

public class GradientPalette : MonoBehaviour {

	private int _paletteCounter;
	private Game _game;
	private GameObject[] _palettes = new GameObject[3];
	public Color[] ColorValues;


	public void ShowPalettes() {
		_paletteCounter = 0;
		gameObject.SetActive (true);
		_palettes [0].SetActive (true); 
		_palettes [1].SetActive (false); 
		_palettes [2].SetActive (false);
	}

	private void ShowPalette() {
		foreach (var palette in _palettes) {
			palette.SetActive (false);
		}
		_palettes [_paletteCounter].SetActive (true); 
	}

	public void NextPalette() { 
		_paletteCounter++;
		if (_paletteCounter>2) {
			_paletteCounter = 0;
		}
		ShowPalette ();
	}

	public void PrevPalette() { 
		_paletteCounter--;
		if (_paletteCounter<0) {
			_paletteCounter = 2;
		}
		ShowPalette ();
	}

	private void HidePalette() {
		gameObject.SetActive (false);
	}


	/// <summary>
	/// The same index is used on both Gradient components, so each needs at least as many sprites
	/// as the highest button index.
	/// </summary>
	public void ChooseGradient (int itemNum) {
		_game.CurrentNail.Tex.enabled = true; 
		_game.CurrentNail.GetComponent<SpriteRenderer> ().sprite = _game.CurrentNail.GetComponent<Gradient>().Gradients [itemNum]; 
		_game.CurrentNail.GetComponent<SpriteRenderer> ().enabled = true; 
		_game.CurrentNail.Tex.enabled = false;  
		_game.CurrentNail.GetComponent<Drawing>().enabled = false; 
		_game.MainScreenCurrentNail.GetComponent<SpriteRenderer> ().sprite = _game.MainScreenCurrentNail.GetComponent<Gradient>().Gradients [itemNum]; 
		_game.MainScreenCurrentNail.GetComponent<SpriteRenderer> ().enabled = true; 
		// Hiding the drawable layer and enabling the sprite renderers reverses what ChooseColor
		// sets up.
		_game.MainScreenCurrentNailDrawable.SetActive(false);
		HidePalette();
		_game.State = GameState.Gradient;
	}

	private void SetMethod(int buttonNum, int paletteNumber, GameObject buttonContainer) { 
		Button btn = buttonContainer.transform.GetChild(buttonNum).GetComponent<Button>();
		btn.onClick.AddListener(() => { 
			// Page 1, button 3 maps to 3 + 1*12 = 15, and the parameters give each listener its
			// own index.
			ChooseGradient(buttonNum+paletteNumber*12);
		}); 
	}

	void Awake() {
		_game = GameObject.FindGameObjectWithTag ("GameController").GetComponent<Game>();
		// The pages are found while they are still active, since GameObject.Find skips inactive
		// objects, and Start hides them afterwards.
		_palettes[0] = GameObject.Find ("GradientPalette");
		_palettes [1] = GameObject.Find ("GradientPalette1");
		_palettes [2] = GameObject.Find ("GradientPalette2");
		for (int i = 0; i < 3; i++) {
			GameObject buttonContainer = _palettes [i].transform.GetChild (0).gameObject;
			for (int j = 0; j < 12; j++) {
				SetMethod (j, i, buttonContainer);
			}
		}
	}

	void Start () {
		gameObject.SetActive (false); 
		foreach (var palette in _palettes) {
			palette.SetActive (false);
		}
	}
	

	void Update () {
	
	}
}

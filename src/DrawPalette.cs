/*
 * Runs a paged color picker for nail drawing. Three palette pages of twelve buttons each are found
 * and wired in Awake, then hidden in Start, and ShowPalettes opens the first page. Next and
 * previous cycle through the pages. A button press passes its index to ChooseColor, which puts the
 * current nail into drawing mode with that color and sets the shared Game state to Draw.
 */
using UnityEngine;
using UnityEngine.UI;

public class DrawPalette : MonoBehaviour {

	private int _paletteCounter;
	private Game _game;
	/// <summary>
	/// Holds the three page objects, which _paletteCounter indexes within the range 0 to 2.
	/// </summary>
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


	/// <summary>
	/// The counter wraps so that page 2 goes forward to 0, and PrevPalette takes page 0 back to 2.
	/// </summary>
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

	public void ChooseColor (int itemNum) {
		_game.CurrentNail.Tex.enabled = true;
		_game.CurrentNail.GetComponent<Drawing>().enabled = true; 
		Color c = ColorValues[itemNum];
		// Alpha is forced to 1 so that a transparent palette entry still paints opaquely, and the
		// nail's sprite renderers are hidden so that the drawable layer shows instead of a
		// gradient.
		c.a=1f;
		_game.CurrentNail.GetComponent<Drawing>().Color = c;
		_game.CurrentNail.GetComponent<SpriteRenderer>().enabled = false;
		_game.MainScreenCurrentNail.GetComponent<SpriteRenderer>().enabled = false;
		_game.MainScreenCurrentNailDrawable.SetActive(true);
		HidePalette();
		_game.State = GameState.Draw;
	}




	/// <summary>
	/// Page 2, button 5 maps to 5 + 2*12 = 29, so ColorValues needs 36 entries; passing the indices
	/// as parameters gives each listener its own copies instead of the shared for-loop variable.
	/// </summary>
	private void SetMethod(int buttonNum, int paletteNumber, GameObject buttonContainer) { 
		Button btn = buttonContainer.transform.GetChild(buttonNum).GetComponent<Button>();
		btn.onClick.AddListener(() => { 
			ChooseColor(buttonNum+paletteNumber*12);
		}); 
	}


	void Awake() {
		_game = GameObject.FindGameObjectWithTag ("GameController").GetComponent<Game>();
		_palettes[0] = GameObject.Find ("DrawPalette");
		_palettes [1] = GameObject.Find ("DrawPalette1");
		_palettes [2] = GameObject.Find ("DrawPalette2");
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

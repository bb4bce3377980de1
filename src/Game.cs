/*
 * Switches between the main screen with five nails and a single-nail edit view, and holds the
 * GameState that the drawing and palette scripts read and write. Awake looks up scene objects by
 * name and hides the edit buttons, and Start shows the main screen. OnNailClick enters the edit
 * view in the Item state, and BackToMainScreen returns to the Menu state.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class Game : MonoBehaviour {
	public GameObject Pause;
	public GameObject Finish;
	public UnityEngine.Object ItemPrefab;
	public Texture2D[] DrawingTextures; 
	public Texture2D SrcTexture; 
	private GameObject _mainScreen;
	public GameObject OneNail;
	public GameState State; 
	private GameObject[] _singleNails = new GameObject[5];
	public GameObject _backButton;
	public GameObject _gradientButton;
	public GameObject _drawButton;
	public GameObject _itemsButton;
	public MainNail CurrentNail;
	public GameObject MainScreenCurrentNailAccContainer;
	public GameObject MainScreenCurrentNail;
	public GameObject MainScreenCurrentNailDrawable;

	/// <summary>
	/// Copies SrcTexture pixel by pixel into tex over SrcTexture's width and height, then uploads
	/// the result with Apply.
	/// </summary>
	public void DrawTexture(Texture2D tex) {
		for (int i=0; i<SrcTexture.width; i++) { 
			for (int j=0; j<SrcTexture.height; j++) { 
				tex.SetPixel(i,j,SrcTexture.GetPixel(i,j));
			}
		}
		tex.Apply();
	}

	public void OnNailClick() { 
		_mainScreen.SetActive(false); 
		OneNail.SetActive (true); 
		_backButton.SetActive(true); 
		_drawButton.SetActive(true); 
		_gradientButton.SetActive(true); 
		_itemsButton.SetActive (true); 
		foreach (GameObject nail in _singleNails) {
			nail.SetActive (false); 
		}
		CurrentNail.gameObject.SetActive(true);
		// Drawing stays disabled until a color is chosen in the draw palette, which re-enables it.
		CurrentNail.GetComponent<Drawing>().enabled = false; 
		State = GameState.Item;
	}

	public void BackToMainScreen() { 
		_mainScreen.SetActive(true); 
		OneNail.SetActive (false); 
		_backButton.SetActive(false); 
		_drawButton.SetActive(false); 
		_gradientButton.SetActive(false); 
		_itemsButton.SetActive (false); 
		foreach (GameObject nail in _singleNails) {
			nail.SetActive (true); 
		}
		CurrentNail.gameObject.SetActive (false); 
		State = GameState.Menu;
	}

	void Awake() { 
		_mainScreen = GameObject.Find ("MainScreen"); 
		_singleNails[0] = OneNail.transform.FindChild ("Nail").gameObject;
		_singleNails[1] = OneNail.transform.FindChild ("Nail 1").gameObject; 
		_singleNails[2] = OneNail.transform.FindChild ("Nail 2").gameObject;
		_singleNails[3] = OneNail.transform.FindChild ("Nail 3").gameObject; 
		_singleNails[4] = OneNail.transform.FindChild ("Nail 4").gameObject;
		// These lookups overwrite the button fields set in the inspector; because GameObject.Find
		// returns only active objects, the buttons are found before being hidden below.
		_backButton = GameObject.Find ("BackDrawButton");
		_drawButton = GameObject.Find ("DrawButton"); 
		_gradientButton = GameObject.Find ("GradientButton"); 
		_itemsButton = GameObject.Find ("ItemsButton"); 
		_backButton.SetActive(false); 
		_drawButton.SetActive(false); 
		_gradientButton.SetActive(false); 
		_itemsButton.SetActive (false); 
	}

	void Start () { 
		_mainScreen.SetActive (true); 
		OneNail.SetActive (false); 
		foreach (Texture2D t in DrawingTextures) {
		}
	}

	void Update () {
	
	}
}

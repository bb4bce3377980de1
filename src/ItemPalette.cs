/*
 * Shows one of five item palettes at a time and adds the clicked item to the current nail. Awake
 * finds the palettes by name and wires twelve buttons on each, Start hides everything,
 * ShowPalettes opens the first, and AddItem closes the palette and puts the game into item state.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemPalette : MonoBehaviour {
	private GameObject[] _itemPalette = new GameObject[5];
	private int _paletteCounter;
	private Game _game;

	public void ShowPalettes() {
		_paletteCounter = 0;
		this.gameObject.SetActive(true);
		_itemPalette[0].SetActive(true);
		_itemPalette[1].SetActive(false);
		_itemPalette[2].SetActive(false);
		_itemPalette[3].SetActive(false);
		_itemPalette[4].SetActive(false);
	}

	private void ShowPalette() {
		foreach (GameObject item in _itemPalette) {
			item.SetActive(false);
		}
		_itemPalette[_paletteCounter].SetActive(true);
	}
	
	public void NextPalette() {
		_paletteCounter++;
		// The counter wraps over 0..4, so NextPalette from 4 gives 0 and PrevPalette from 0 gives
		// 4.
		if (_paletteCounter > 4) {
			_paletteCounter = 0;
		}
		ShowPalette();
	}
	
	public void PrevPalette() {
		_paletteCounter--;
		if (_paletteCounter < 0) {
			_paletteCounter = 4;
		}
		ShowPalette();
	}

	private void HidePalette() {
		this.gameObject.SetActive(false);
	}

	public void AddItem (int itemNum) {
		// itemNum is zero-based while prefab names start at 1: palette 2, button 3 gives 27 and
		// loads item_28.
		GameObject item = Instantiate(Resources.Load("ItemPrefabs/item_" + (itemNum+1))) as GameObject;
		item.transform.parent = _game.CurrentNail.transform.FindChild("AccContainer").transform;
		item.transform.localPosition = Vector3.zero + new Vector3(0,0,-200);
		item.transform.localScale = Vector3.one;
		item.AddComponent<BoxCollider2D>();
		NailAccessory itemComp = item.AddComponent<NailAccessory>();
		// The parent of AccContainer is the current nail, so the accessory records the nail it
		// sits on.
		itemComp.Nail = item.transform.parent.parent.gameObject;

		// A second copy at a fifth of the scale goes on the main screen, turned like its Drawable,
		// and is linked to the accessory through OnMainScreen.
		GameObject mainItem = Instantiate(Resources.Load("ItemPrefabs/item_" + (itemNum+1))) as GameObject;
		mainItem.transform.parent = _game.MainScreenCurrentNailAccContainer.transform;
		mainItem.transform.localPosition = Vector3.zero;
		mainItem.transform.localScale = new Vector3(.2f,.2f,0f);
		mainItem.transform.eulerAngles = mainItem.transform.parent.parent.FindChild("Drawable").eulerAngles;
		itemComp.OnMainScreen = mainItem;

		HidePalette();
		_game.State = GameState.Item;
	}

	private void SetMethod(int buttonNum, int paletteNumber, GameObject buttonContainer) {
		Button buttonObj = buttonContainer.transform.GetChild(buttonNum).GetComponent<Button>();
		// buttonNum and paletteNumber are parameters, so each listener captures its own values
		// instead of a shared loop variable.
		buttonObj.onClick.AddListener(() => AddItem(buttonNum+(paletteNumber*12)));
	}

	void Awake() {
		_game = GameObject.FindGameObjectWithTag("GameController").GetComponent<Game>();

		_itemPalette [0] = GameObject.Find ("ItemPalette");
		_itemPalette [1] = GameObject.Find ("ItemPalette1");
		_itemPalette [2] = GameObject.Find ("ItemPalette2");
		_itemPalette [3] = GameObject.Find ("ItemPalette3");
		_itemPalette [4] = GameObject.Find ("ItemPalette4");

		for (int i = 0; i < 5; i++) {
			GameObject buttonContainer = _itemPalette[i].transform.GetChild(0).gameObject;
			for (int j = 0; j < 12; j++) {
				SetMethod (j, i, buttonContainer);
			}
		}
	}

	void Start () {
		// Runs after Awake, which needs the palettes active because GameObject.Find returns only
		// active objects.
		this.gameObject.SetActive(false);
		foreach (GameObject item in _itemPalette) {
			item.SetActive(false);
		}
	}
	
	void Update () {
	
	}
}

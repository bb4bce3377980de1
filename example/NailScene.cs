using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the nail scene as Unity's scene file would hold it, with blank placeholder art: the
/// camera, the GameController with Game, the main screen and the editor with five nails each, the
/// editor's buttons and the three palettes; the item prefabs go to Resources.
/// </summary>
public class NailScene {
	public static readonly string[] NailNames = { "Nail", "Nail 1", "Nail 2", "Nail 3", "Nail 4" };
	public const int TextureWidth = 64, TextureHeight = 128;

	public Game Game;
	public GameObject MainScreen, OneNail;
	public Button BackButton, DrawButton, GradientButton, ItemsButton;
	public DrawPalette DrawPalette;
	public GradientPalette GradientPalette;
	public ItemPalette ItemPalette;

	public GameObject MainNail(string name) { return MainScreen.transform.FindChild(name).gameObject; }
	public GameObject EditorNail(string name) { return OneNail.transform.FindChild(name).gameObject; }

	/// Button j of a palette page, found while the page is showing.
	public static Button PageButton(string page, int button) {
		return GameObject.Find(page).transform.GetChild(0).GetChild(button).GetComponent<Button>();
	}

	/// A new scene on a 1280 x 720 screen, built but not loaded.
	public static NailScene Build() {
		SceneHost.NewScene();
		Screen.width = 1280;
		Screen.height = 720;
		NailScene scene = new NailScene();
		GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>().orthographicSize = 3.6f;
		camera.transform.position = new Vector3(0, 0, -10);

		GameObject controller = new GameObject("GameController") { tag = "GameController" };
		scene.Game = controller.AddComponent<Game>();
		scene.MainScreen = new GameObject("MainScreen");
		scene.OneNail = new GameObject("OneNail");
		scene.Game.OneNail = scene.OneNail;
		scene.Game.SrcTexture = new Texture2D(TextureWidth, TextureHeight);
		scene.Game.DrawingTextures = new Texture2D[NailNames.Length];

		for (int i = 0; i < NailNames.Length; i++) {
			// The two nails of one name share their painted texture.
			Texture2D painted = scene.Game.DrawingTextures[i] = new Texture2D(TextureWidth, TextureHeight);
			GameObject main = Nail(NailNames[i], scene.MainScreen, painted, new Vector3(-4 + 2 * i, -1), 0.3f);
			main.AddComponent<NailButton>();
			main.transform.FindChild("Drawable").eulerAngles = new Vector3(0, 0, 20 - 10 * i);

			GameObject editor = Nail(NailNames[i], scene.OneNail, painted, Vector3.zero, 1);
			editor.AddComponent<MainNail>().Tex = editor.transform.FindChild("Drawable").GetComponent<SpriteRenderer>();
			editor.AddComponent<Drawing>().OrigTexture = new Texture2D(TextureWidth, TextureHeight);
		}

		scene.BackButton = Child(null, "BackDrawButton").AddComponent<Button>();
		scene.DrawButton = Child(null, "DrawButton").AddComponent<Button>();
		scene.GradientButton = Child(null, "GradientButton").AddComponent<Button>();
		scene.ItemsButton = Child(null, "ItemsButton").AddComponent<Button>();
		scene.BackButton.onClick.AddListener(scene.Game.BackToMainScreen);

		scene.DrawPalette = Palette<DrawPalette>("DrawPalette", 3);
		scene.DrawPalette.ColorValues = Enumerable.Range(0, 36).Select(k => new Color(k / 36f, 1 - k / 36f, 0.5f, 0.5f)).ToArray();
		scene.DrawButton.onClick.AddListener(scene.DrawPalette.ShowPalettes);
		scene.GradientPalette = Palette<GradientPalette>("GradientPalette", 3);
		scene.GradientButton.onClick.AddListener(scene.GradientPalette.ShowPalettes);
		scene.ItemPalette = Palette<ItemPalette>("ItemPalette", 5);
		scene.ItemsButton.onClick.AddListener(scene.ItemPalette.ShowPalettes);

		for (int k = 1; k <= 60; k++) {
			GameObject prefab = new GameObject("item_" + k);
			prefab.AddComponent<SpriteRenderer>().sprite = Blank(16, 16);
			SceneHost.AddAsset("ItemPrefabs/item_" + k, prefab);
		}
		return scene;
	}

	static GameObject Nail(string name, GameObject screen, Texture2D painted, Vector3 position, float scale) {
		GameObject nail = Child(screen, name);
		nail.AddComponent<SpriteRenderer>().sprite = Blank(TextureWidth, TextureHeight);
		nail.AddComponent<Gradient>().Gradients = Enumerable.Range(0, 36).Select(k => Blank(TextureWidth, TextureHeight)).ToArray();
		Child(nail, "AccContainer");
		Child(nail, "Drawable").AddComponent<SpriteRenderer>().sprite = new Sprite(painted, 20);
		// Placed once its children are in, so that they sit at its origin.
		nail.transform.localPosition = position;
		nail.transform.localScale = new Vector3(scale, scale, 1);
		return nail;
	}

	/// A holder named unlike its pages, each page's first child holding 12 Buttons.
	static T Palette<T>(string name, int pages) where T : Component, new() {
		GameObject holder = Child(null, name + "s");
		for (int i = 0; i < pages; i++) {
			GameObject buttons = Child(Child(holder, i == 0 ? name : name + i), "Buttons");
			for (int j = 0; j < 12; j++) {
				Child(buttons, "Button " + j).AddComponent<Button>();
			}
		}
		return holder.AddComponent<T>();
	}

	static GameObject Child(GameObject parent, string name) {
		GameObject child = new GameObject(name);
		if (parent != null) child.transform.parent = parent.transform;
		return child;
	}

	static Sprite Blank(int width, int height) {
		return new Sprite(new Texture2D(width, height), 20);
	}
}

/*
 * Tests that play the nail editor on the example scene through clicks, palette buttons and mouse
 * events, as a player would. Each test instance builds its own NailScene, loads it, and steps one
 * frame. Open clicks a nail on the main screen to open the editor. Choose presses a palette page
 * button. The tests then check which nails, palettes and renderers are active, the Game's state,
 * and what is painted or placed on the editor nail and mirrored on its main-screen copy.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// The nail editor, played on the example's scene as the player plays it.
public class NailTests {
	/// <summary>
	/// A fresh scene is built for each test, so the state from one test's painting or placing does
	/// not reach the next.
	/// </summary>
	NailScene scene = NailScene.Build();
	Game game;

	public NailTests() {
		game = scene.Game;
		SceneHost.Load();
		// This first frame runs the per-frame code once before any input.
		SceneHost.Frame(0.02f);
	}

	void Open(string nail) {
		// The click is at the screen centre. Only the object receiving OnMouseDown matters here.
		SceneHost.Mouse(scene.MainNail(nail), "OnMouseDown", new Vector3(640, 360));
		SceneHost.Frame(0.02f);
	}

	void Choose(string page, int button) {
		NailScene.PageButton(page, button).onClick.Invoke();
		SceneHost.Frame(0.02f);
	}

	string[] ShowingPages(string palette) {
		// Checks the palette name and the suffixes 1 to 4. GameObject.Find only returns active
		// objects, so the result lists just the pages now showing.
		return Enumerable.Range(0, 5).Select(i => GameObject.Find(i == 0 ? palette : palette + i)).Where(o => o != null).Select(o => o.name).ToArray();
	}

	GameObject MainDrawable(string nail) { return scene.MainNail(nail).transform.FindChild("Drawable").gameObject; }

	GameObject[] EditorButtons() {
		return new[] { scene.BackButton, scene.DrawButton, scene.GradientButton, scene.ItemsButton }.Select(b => b.gameObject).ToArray();
	}

	[Fact]
	public void OpeningANailShowsTheEditorAndBackShowsTheMainScreen() {
		Open("Nail 2");
		Assert.Same(scene.EditorNail("Nail 2"), game.CurrentNail.gameObject);
		Assert.Same(scene.MainNail("Nail 2"), game.MainScreenCurrentNail);
		Assert.Same(scene.MainNail("Nail 2").transform.FindChild("AccContainer").gameObject, game.MainScreenCurrentNailAccContainer);
		Assert.Same(MainDrawable("Nail 2"), game.MainScreenCurrentNailDrawable);
		Assert.False(scene.MainScreen.activeSelf);
		Assert.True(scene.OneNail.activeSelf);
		Assert.Equal(new[] { "Nail 2" }, NailScene.NailNames.Where(n => scene.EditorNail(n).activeSelf));
		Assert.All(EditorButtons(), b => Assert.True(b.activeSelf));
		// The editor opens in item mode, with drawing off.
		Assert.False(game.CurrentNail.GetComponent<Drawing>().enabled);
		Assert.Equal(GameState.Item, game.State);

		// Back returns to the menu state and hides all four editor buttons.
		scene.BackButton.onClick.Invoke();
		Assert.True(scene.MainScreen.activeSelf);
		Assert.False(scene.OneNail.activeSelf);
		Assert.All(EditorButtons(), b => Assert.False(b.activeSelf));
		Assert.Equal(GameState.Menu, game.State);
	}

	[Fact]
	public void DrawPalettePagesWrapAndAButtonChoosesItsColour() {
		Open("Nail 1");
		scene.DrawButton.onClick.Invoke();
		Assert.Equal(new[] { "DrawPalette" }, ShowingPages("DrawPalette"));
		// Going back from the first page wraps to page 2, and two steps forward from there wrap
		// past the end to page 1, so the palette has three pages.
		scene.DrawPalette.PrevPalette();
		Assert.Equal(new[] { "DrawPalette2" }, ShowingPages("DrawPalette"));
		scene.DrawPalette.NextPalette();
		scene.DrawPalette.NextPalette();
		Assert.Equal(new[] { "DrawPalette1" }, ShowingPages("DrawPalette"));

		Choose("DrawPalette1", 4);
		Drawing drawing = game.CurrentNail.GetComponent<Drawing>();
		// Button 4 on page 1 is expected to choose colour 16, which is 1 × 12 + 4, with its alpha
		// forced to 1.
		Color expected = scene.DrawPalette.ColorValues[16];
		expected.a = 1;
		Assert.True(drawing.enabled);
		Assert.Equal(expected, drawing.Color);
		// Choosing a colour hides the nail's sprite on both screens and shows the main screen's
		// drawable layer.
		Assert.False(game.CurrentNail.GetComponent<SpriteRenderer>().enabled);
		Assert.False(scene.MainNail("Nail 1").GetComponent<SpriteRenderer>().enabled);
		Assert.True(MainDrawable("Nail 1").activeSelf);
		Assert.False(scene.DrawPalette.gameObject.activeSelf);
		Assert.Equal(GameState.Draw, game.State);
	}

	[Fact]
	public void PaintingMarksTheSharedTextureOnlyWhileDrawing() {
		// The editor nail's texture is also the one the main-screen drawable shows, as asserted
		// further below.
		Texture2D texture = scene.EditorNail("Nail 3").GetComponent<MainNail>().Tex.sprite.texture;
		texture.SetPixel(1, 1, new Color(1, 0, 0));
		Open("Nail 3");
		scene.DrawButton.onClick.Invoke();
		Choose("DrawPalette", 3);
		// The nail's first Start put OrigTexture back.
		Assert.Equal(0, texture.GetPixel(1, 1).a);
		Color colour = game.CurrentNail.GetComponent<Drawing>().Color;
		GameObject nail = game.CurrentNail.gameObject;
		Func<int> painted = () => texture.GetPixels().Count(c => c.a > 0);

		// Texel (10, 10) of 64 x 128 is screen (200, 56.25) of 1280 x 720.
		SceneHost.Mouse(nail, "OnMouseDown", new Vector3(200, 56.25f));
		// A press paints a disc at the press point only, and texel (40, 100) stays clear.
		Assert.Equal(colour, texture.GetPixel(10, 10));
		Assert.Equal(0, texture.GetPixel(40, 100).a);
		int disc = painted();
		// Toward texel (54, 118): only the third drag paints, with the band from (10, 10).
		SceneHost.Mouse(nail, "OnMouseDrag", new Vector3(1080, 663.75f));
		SceneHost.Mouse(nail, "OnMouseDrag", new Vector3(1080, 663.75f));
		Assert.Equal(disc, painted());
		SceneHost.Mouse(nail, "OnMouseDrag", new Vector3(1080, 663.75f));
		Assert.Equal(colour, texture.GetPixel(54, 118));
		Assert.Equal(colour, texture.GetPixel(32, 64));
		Assert.Same(texture, MainDrawable("Nail 3").GetComponent<SpriteRenderer>().sprite.texture);

		int stroke = painted();
		// Once the mouse is released, further drags do not paint, and neither does a press in item
		// mode, so the painted count stays the same.
		SceneHost.Mouse(nail, "OnMouseUp", new Vector3(1080, 663.75f));
		for (int i = 0; i < 3; i++) SceneHost.Mouse(nail, "OnMouseDrag", new Vector3(1200, 100));
		scene.ItemsButton.onClick.Invoke();
		Choose("ItemPalette", 0);
		SceneHost.Mouse(nail, "OnMouseDown", new Vector3(1200, 100));
		Assert.Equal(stroke, painted());
	}

	[Fact]
	public void AGradientButtonPutsItsSpriteOnBothNails() {
		Open("Nail 4");
		scene.DrawButton.onClick.Invoke();
		// A drawing colour is chosen first, so the test can check that the gradient turns drawing
		// off again.
		Choose("DrawPalette", 0);
		scene.GradientButton.onClick.Invoke();
		Assert.Equal(new[] { "GradientPalette" }, ShowingPages("GradientPalette"));
		scene.GradientPalette.NextPalette();
		// Button 2 on page 1 is expected to choose gradient 14, which is 1 × 12 + 2.
		Choose("GradientPalette1", 2);

		foreach (GameObject nail in new[] { scene.EditorNail("Nail 4"), scene.MainNail("Nail 4") }) {
			Assert.Same(nail.GetComponent<Gradient>().Gradients[14], nail.GetComponent<SpriteRenderer>().sprite);
			Assert.True(nail.GetComponent<SpriteRenderer>().enabled);
		}
		// The gradient replaces the painted texture and hides the drawable layer.
		Assert.False(game.CurrentNail.Tex.enabled);
		Assert.False(game.CurrentNail.GetComponent<Drawing>().enabled);
		Assert.False(MainDrawable("Nail 4").activeSelf);
		Assert.False(scene.GradientPalette.gameObject.activeSelf);
		Assert.Equal(GameState.Gradient, game.State);
	}

	[Fact]
	public void AnItemButtonAddsTheAccessoryToBothNails() {
		Open("Nail");
		scene.ItemsButton.onClick.Invoke();
		Assert.Equal(new[] { "ItemPalette" }, ShowingPages("ItemPalette"));
		// Four steps forward reach page 4, and button 11 there gives the item whose clone is named
		// item_60.
		for (int i = 0; i < 4; i++) scene.ItemPalette.NextPalette();
		Choose("ItemPalette4", 11);

		Transform item = scene.EditorNail("Nail").transform.FindChild("AccContainer").GetChild(0);
		Transform copy = scene.MainNail("Nail").transform.FindChild("AccContainer").GetChild(0);
		Assert.Equal("item_60(Clone)", item.gameObject.name);
		// The editor clone is placed at the container's centre, pushed forward in z, with a
		// BoxCollider2D so it can be dragged.
		Assert.Equal(new Vector3(0, 0, -200), item.localPosition);
		Assert.NotNull(item.GetComponent<BoxCollider2D>());
		NailAccessory accessory = item.GetComponent<NailAccessory>();
		Assert.Same(scene.EditorNail("Nail"), accessory.Nail);
		Assert.Same(copy.gameObject, accessory.OnMainScreen);
		Assert.Equal("item_60(Clone)", copy.gameObject.name);
		// The main-screen copy is shown at 0.2 scale and turned to match the main drawable's
		// rotation.
		Assert.Equal(new Vector3(0.2f, 0.2f, 0), copy.localScale);
		Assert.Equal(MainDrawable("Nail").transform.eulerAngles.z, copy.eulerAngles.z, 3);
		Assert.False(scene.ItemPalette.gameObject.activeSelf);
		Assert.Equal(GameState.Item, game.State);
	}

	[Fact]
	public void DraggingMovesTheAccessoryOnlyInsideTheNailWhilePlacingItems() {
		Open("Nail 1");
		scene.ItemsButton.onClick.Invoke();
		Choose("ItemPalette", 0);
		Transform item = scene.EditorNail("Nail 1").transform.FindChild("AccContainer").GetChild(0);
		Transform copy = item.GetComponent<NailAccessory>().OnMainScreen.transform;
		Vector3 copyStart = copy.position;

		// Screen (700, 420) is world (0.6, 0.6), inside the 3.2 x 6.4 nail at the origin.
		SceneHost.Mouse(item.gameObject, "OnMouseDrag", new Vector3(700, 420));
		Assert.Equal(0.6f, item.position.x, 3);
		Assert.Equal(0.6f, item.position.y, 3);
		// The drag moves x and y to the mouse's world point and puts z at 390.
		Assert.Equal(390, item.position.z, 3);
		// The copy takes the same local step times 3.2 in its own axes, turned 10 degrees.
		double turn = 10 * Math.PI / 180, step = 0.6 * 3.2;
		Assert.Equal(copyStart.x + step * (Math.Cos(turn) - Math.Sin(turn)), copy.position.x, 3);
		Assert.Equal(copyStart.y + step * (Math.Sin(turn) + Math.Cos(turn)), copy.position.y, 3);

		Vector3 placed = item.position, copyPlaced = copy.position;
		// World x 1.2 is within a fifth of the width of the side; world y 3.0 within 0.5 of the top.
		SceneHost.Mouse(item.gameObject, "OnMouseDrag", new Vector3(760, 420));
		SceneHost.Mouse(item.gameObject, "OnMouseDrag", new Vector3(700, 660));
		scene.DrawButton.onClick.Invoke();
		Choose("DrawPalette", 0);
		SceneHost.Mouse(item.gameObject, "OnMouseDrag", new Vector3(600, 300));
		Assert.Equal(placed, item.position);
		Assert.Equal(copyPlaced, copy.position);
	}
}

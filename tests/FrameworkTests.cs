/*
 * Tests of the framework's scene components, each run in a fresh scene that has a 1280 × 720
 * screen and a main camera of orthographic size 3.6, so the camera shows 7.2 world units high and
 * 12.8 wide. Most tests build objects, call SceneHost.Load so the components run their start-up
 * code, and then step SceneHost.Frame to drive per-frame updates. FullView clears the banner and
 * re-fits MApplication's view, so world positions match the full camera view. The tests cover
 * MApplication's view fitting, background scaling and looping scroll, label placement, item
 * placement on a nail, texture copying, and mesh and position resets.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

/// The framework's components, each set up as a scene would hold it.
public class FrameworkTests {
	/// <summary>
	/// Every test gets this setup first, so the screen size and camera do not leak from one test
	/// into another.
	/// </summary>
	public FrameworkTests() {
		SceneHost.NewScene();
		Screen.width = 1280;
		Screen.height = 720;
		GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>().orthographicSize = 3.6f;
	}

	/// <summary>
	/// Builds an object whose SpriteRenderer shows a blank texture of the given pixel size and that
	/// carries an MSprite component, ready for the other components to scale or place it.
	/// </summary>
	static GameObject Sprite(string name, int width, int height) {
		GameObject sprite = new GameObject(name);
		sprite.AddComponent<SpriteRenderer>().sprite = new Sprite(new Texture2D(width, height));
		sprite.AddComponent<MSprite>();
		return sprite;
	}

	/// A view with no banner: world (-6.4, -3.6) to (6.4, 3.6).
	static void FullView() {
		// Clearing hasBanner does nothing to the view until resize recomputes viewArea and
		// worldViewArea.
		MApplication.instance.hasBanner = false;
		MApplication.instance.resize();
	}

	[Fact]
	public void FirstAccessAppliesTheProfileAndFitsTheView() {
		// Clears the private static singleton so the next access to MApplication.instance runs its
		// first-access setup again, even if an earlier test already created it.
		typeof(MApplication).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		// These values are zeroed first so the assertions below show that first access sets them
		// back.
		MSound.volume = MMusic.volume = 0;
		Screen.sleepTimeout = 0;
		MApplication app = MApplication.instance;
		Assert.Equal(1, MSound.volume);
		Assert.Equal(1, MMusic.volume);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.True(app.hasBanner);
		// The 50-pixel banner of a 720-pixel screen is left free at the bottom.
		Assert.Equal(new Rect { x = 0, y = 50, width = 1280, height = 670 }, app.viewArea);
		// The banner is 50 of 720 pixels, which is 0.5 of the 7.2 world units, so the view starts
		// at -3.6 + 0.5 = -3.1 and is 7.2 - 0.5 = 6.7 high.
		Assert.Equal(-3.1f, app.worldViewArea.y, 3);
		Assert.Equal(6.7f, app.worldViewArea.height, 3);
		Assert.Equal(3.6f, Camera.main.orthographicSize);
		Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.position);

		// A 1440 × 2560 portrait screen is checked against the expected 720 × 1280 app size at
		// scale factor 2.
		Screen.width = 1440;
		Screen.height = 2560;
		app.resize();
		Assert.Equal(720, app.appWidth);
		Assert.Equal(1280, app.appHeight);
		Assert.Equal(2, app.scaleFactor);
		FullView();
		Assert.Equal(new Rect { x = 0, y = 0, width = 1440, height = 2560 }, app.viewArea);
		// With 7.2 units of height on a 1440 × 2560 screen, the view is 7.2 × 1440 / 2560 = 4.05
		// wide, so its left edge is at -2.025.
		Assert.Equal(-2.025f, app.worldViewArea.x, 3);
		Assert.Equal(7.2f, app.worldViewArea.height, 3);
	}

	[Fact]
	public void BackgroundsCoverTheViewAndUnderlaysFitInside() {
		// The badge has no sprite and is only scaled through the cover's scaleObjects.
		GameObject cover = Sprite("Cover", 100, 50), underlay = Sprite("Underlay", 100, 50), badge = new GameObject("Badge");
		cover.transform.position = underlay.transform.position = new Vector3(3, 3);
		BackScript back = cover.AddComponent<BackScript>();
		back.alpha = 0.4f;
		back.scaleObjects = new[] { badge };
		// Marking a BackScript with flagPodlojka makes it an underlay, which fits inside the view
		// rather than covering it.
		underlay.AddComponent<BackScript>().flagPodlojka = true;
		FullView();
		SceneHost.Load();

		// The cover is scaled to fill the whole 12.8 × 7.2 view, and the badge takes the same
		// scale.
		Assert.Equal(14.4f, cover.transform.localScale.x, 3);
		Assert.Equal(14.4f, badge.transform.localScale.y, 3);
		Assert.Equal(0.4f, cover.GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(7.2f, underlay.transform.localScale.y, 3);
		// The underlay is moved from (3, 3) to the view's centre.
		Assert.Equal(0, underlay.transform.position.x, 3);
		Assert.Equal(0, underlay.transform.position.y, 3);
	}

	[Fact]
	public void LoopingBackgroundScrollsAndMovesTheLeavingPartToTheEnd() {
		GameObject player = new GameObject("Player") { tag = "Player" };
		player.AddComponent<Rigidbody2D>().velocity = new Vector2(-2, 0);
		GameObject backCamera = new GameObject("BackCamera");
		backCamera.AddComponent<Camera>().orthographicSize = 3.6f;
		GameObject background = new GameObject("Background");
		Transform[] parts = new Transform[3];
		// The x positions are given out of order so the test can check that the looping layout
		// sorts the parts by x.
		float[] xs = { -3, 5, 1 };
		for (int i = 0; i < 3; i++) {
			parts[i] = Sprite("Part " + i, 100, 50).transform;
			parts[i].position = new Vector3(xs[i], 0);
			parts[i].parent = background.transform;
		}
		ScrollingScript scrolling = background.AddComponent<ScrollingScript>();
		scrolling.isLooping = scrolling.isLinkedToCamera = true;
		scrolling.direction = new Vector2(-1, 0);
		FullView();
		SceneHost.Load();
		// Sorted by x and laid end to end, each 14.4 wide.
		Assert.Equal(0, parts[0].position.x, 3);
		Assert.Equal(14.4f, parts[2].position.x, 3);
		Assert.Equal(28.8f, parts[1].position.x, 3);
		Assert.Equal(14.4f, parts[1].localScale.x, 3);

		// After a one-second frame, the background has moved -2 in x and the linked back camera
		// has followed it.
		SceneHost.Frame(1);
		Assert.Equal(-2, background.transform.position.x, 3);
		Assert.Equal(-2, backCamera.transform.position.x, 3);
		scrolling.isLinkedToCamera = false;
		// Seven seconds more moves the background by -14, to -16. Part 0 is now at -16, wholly
		// left of the view, so it moves behind the last part: 12.8 + 14.4. The unlinked camera
		// stays at -2.
		SceneHost.Frame(7);
		Assert.Equal(-2, backCamera.transform.position.x, 3);
		Assert.Equal(12.8f + 14.4f, parts[0].position.x, 3);
		// 7.5 seconds moves everything by -15. Part 2 is then at -16.6 and leaves the view, so it
		// goes behind part 0, now at 12.2: 12.2 + 14.4.
		SceneHost.Frame(7.5f);
		Assert.Equal(12.2f + 14.4f, parts[2].position.x, 3);
	}

	[Fact]
	public void LabelsFollowTheirTextLengthAndSortAboveTheUi() {
		GameObject parent = new GameObject("Row");
		parent.transform.position = new Vector3(1, 0);
		GameObject label = new GameObject("Label");
		label.transform.parent = parent.transform;
		label.AddComponent<MeshRenderer>();
		LabelUpUi text = label.AddComponent<LabelUpUi>();
		// The label's text and its sorting settings are copied onto its MeshRenderer at load.
		text.text = "abcd";
		text.sortingLayerName = "UI";
		text.order = 7;
		text.layer = 2;
		label.AddComponent<LabelResize>();
		SceneHost.Load();
		MeshRenderer renderer = label.GetComponent<MeshRenderer>();
		Assert.Equal(7, renderer.sortingOrder);
		Assert.Equal(2, renderer.sortingLayerID);
		Assert.Equal("UI", renderer.sortingLayerName);
		// At load, LabelResize places the label by its four-character text, relative to the parent
		// at x = 1.
		Assert.Equal(2.2f, label.transform.position.x, 3);

		label.transform.position = new Vector3(9, 0);
		SceneHost.Frame(0.02f);
		// A manual move is kept while the text stays the same, so the position is only recomputed
		// when the text changes.
		Assert.Equal(9, label.transform.position.x, 3);
		text.text = "abcdef";
		SceneHost.Frame(0.02f);
		// Six characters give x = 2.5, against 2.2 for four.
		Assert.Equal(2.5f, label.transform.position.x, 3);
	}

	[Fact]
	public void AnItemKeepsItsPlaceOnTheNailAndDragsOnlyInsideIt() {
		GameObject nail = Sprite("Nail", 100, 200);
		nail.transform.position = new Vector3(1, 1);
		nail.GetComponent<SpriteRenderer>().sortingLayerName = "Nails";
		nail.GetComponent<SpriteRenderer>().sortingOrder = 4;
		GameObject itemObject = new GameObject("Item");
		SpriteRenderer renderer = itemObject.AddComponent<SpriteRenderer>();
		Item item = itemObject.AddComponent<Item>();
		Sprite sprite = new Sprite(new Texture2D(8, 8));
		SceneHost.Load();

		// The 100 × 200 nail at (1, 1) spans x 0.5 to 1.5 and y 0 to 2, so the relative point
		// (0.25, 0.75) lands at (0.75, 1.5). The item sorts on the nail's layer at the nail's
		// order plus 3.
		item.SetItem(nail, new Vector2(0.25f, 0.75f), sprite);
		Assert.Equal("Nails", renderer.sortingLayerName);
		Assert.Equal(7, renderer.sortingOrder);
		Assert.Same(sprite, renderer.sprite);
		Assert.Equal(0.75f, itemObject.transform.position.x, 3);
		Assert.Equal(1.5f, itemObject.transform.position.y, 3);
		itemObject.transform.position = new Vector3(1.2f, 0.4f, 5);
		// WritePosition turns (1.2, 0.4) back into the relative point ((1.2 - 0.5) / 1, (0.4 - 0)
		// / 2) = (0.7, 0.2).
		item.WritePosition(nail);
		Assert.Equal(0.7f, item.RelativePos.x, 3);
		Assert.Equal(0.2f, item.RelativePos.y, 3);

		// Screen (740, 460) is world (1, 1), inside; (700.8, 460) is world (0.6, 1), within a fifth of the side.
		SceneHost.Mouse(itemObject, "OnMouseDrag", new Vector3(700.8f, 460));
		// World x 0.6 lies within 0.2 of the left edge at 0.5, so the drag is refused and the item
		// stays at 1.2.
		Assert.Equal(1.2f, itemObject.transform.position.x, 3);
		SceneHost.Mouse(itemObject, "OnMouseDrag", new Vector3(740, 460));
		// An accepted drag moves x and y to the mouse's world point and keeps the item's own z of
		// 5.
		Assert.Equal(1, itemObject.transform.position.x, 3);
		Assert.Equal(1, itemObject.transform.position.y, 3);
		Assert.Equal(5, itemObject.transform.position.z, 3);
	}

	[Fact]
	public void DrawTextureCopiesTheSourceTexels() {
		// DrawTexture copies the 2 × 3 source into the 4 × 4 target at the same texel positions
		// and leaves texels outside that area alone.
		Game game = new GameObject("Game").AddComponent<Game>();
		game.SrcTexture = new Texture2D(2, 3);
		game.SrcTexture.SetPixel(1, 2, new Color(0, 1, 0));
		Texture2D target = new Texture2D(4, 4);
		target.SetPixel(3, 3, new Color(1, 0, 0));
		game.DrawTexture(target);
		Assert.Equal(new Color(0, 1, 0), target.GetPixel(1, 2));
		Assert.Equal(new Color(1, 0, 0), target.GetPixel(3, 3));
	}

	[Fact]
	public void TheTestMeshAndResetPositionSetTheirObjects() {
		GameObject meshObject = new GameObject("Mesh");
		meshObject.transform.position = new Vector3(3, 3);
		meshObject.AddComponent<MeshFilter>();
		meshObject.AddComponent<MyTestMesh>();
		GameObject panel = new GameObject("Panel");
		panel.AddComponent<RectTransform>().anchoredPosition = new Vector2(5, 5);
		panel.AddComponent<ResetPosition>();
		SceneHost.Load();
		Mesh mesh = meshObject.GetComponent<MeshFilter>().mesh;
		// MyTestMesh builds a single triangle at load and also moves its object back to the
		// origin. ResetPosition zeroes the panel's anchored position.
		Assert.Equal(new[] { new Vector3(-1, 1), new Vector3(1, 1), new Vector3(-2, -1) }, mesh.vertices);
		Assert.Equal(new[] { new Vector2(0, 1), new Vector2(1, 1), new Vector2(0, 0) }, mesh.uv);
		Assert.Equal(new[] { 0, 1, 2 }, mesh.triangles);
		Assert.Equal(Vector3.zero, meshObject.transform.position);
		Assert.Equal(Vector2.zero, panel.GetComponent<RectTransform>().anchoredPosition);
	}
}

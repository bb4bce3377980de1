/*
 * Drives one editing session on the scene from NailScene.Build: it loads the scene, opens Nail 2,
 * picks a colour from page 2 of the draw palette, paints a stroke, adds and drags an accessory,
 * applies a gradient and goes back. After each step it prints the game's state and which screens
 * are active. Frames between steps let Update and coroutines run. Clicks on UI buttons are made by
 * invoking onClick directly.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays Unity's part: loads the nail scene and plays one short session of input, printing after
/// each step what the objects hold.
/// </summary>
public static class Program {
	static NailScene scene;

	public static void Main() {
		scene = NailScene.Build();
		SceneHost.Load();
		SceneHost.Frame(0.02f);
		Show("loaded");

		// On the 1280 x 720 screen with orthographic size 3.6, screen (640, 260) lands at world
		// (0, -1), Nail 2's main-screen spot, since x = (640/1280 - 0.5) * 12.8 = 0 and y =
		// (260/720 - 0.5) * 7.2 = -1.
		SceneHost.Mouse(scene.MainNail("Nail 2"), "OnMouseDown", new Vector3(640, 260));
		SceneHost.Frame(0.02f);
		Show("open Nail 2");

		scene.DrawButton.onClick.Invoke();
		scene.DrawPalette.NextPalette();
		// Pages are named DrawPalette, DrawPalette1 and so on. GameObject.Find sees only active
		// objects, so this finds the page that NextPalette has just shown.
		NailScene.PageButton("DrawPalette1", 5).onClick.Invoke();
		SceneHost.Frame(0.02f);
		Color color = scene.Game.CurrentNail.GetComponent<Drawing>().Color;
		Show($"colour ({color.r:F2}, {color.g:F2}, {color.b:F2}, {color.a:F2}) from page 2");

		GameObject nail = scene.Game.CurrentNail.gameObject;
		SceneHost.Mouse(nail, "OnMouseDown", new Vector3(400, 200));
		for (int k = 1; k <= 6; k++) SceneHost.Mouse(nail, "OnMouseDrag", new Vector3(400 + 60 * k, 200 + 50 * k));
		SceneHost.Mouse(nail, "OnMouseUp", new Vector3(760, 500));
		Texture2D painted = scene.Game.CurrentNail.Tex.sprite.texture;
		Texture2D shown = scene.MainNail("Nail 2").transform.FindChild("Drawable").GetComponent<SpriteRenderer>().sprite.texture;
		Show($"stroke: {Painted(painted)} texels painted, {Painted(shown)} on the main screen");

		scene.ItemsButton.onClick.Invoke();
		scene.ItemPalette.NextPalette();
		scene.ItemPalette.NextPalette();
		NailScene.PageButton("ItemPalette2", 3).onClick.Invoke();
		SceneHost.Frame(0.02f);
		Transform item = nail.transform.FindChild("AccContainer").GetChild(0);
		Transform copy = item.GetComponent<NailAccessory>().OnMainScreen.transform;
		Show($"add {item.gameObject.name} at {Text(item.position)}, main-screen copy at {Text(copy.position)}");

		SceneHost.Mouse(item.gameObject, "OnMouseDrag", new Vector3(700, 420));
		Show($"drag to {Text(item.position)}, main-screen copy at {Text(copy.position)}");

		scene.GradientButton.onClick.Invoke();
		NailScene.PageButton("GradientPalette", 7).onClick.Invoke();
		Gradient gradients = nail.GetComponent<Gradient>();
		Show($"gradient {Array.IndexOf(gradients.Gradients, nail.GetComponent<SpriteRenderer>().sprite)}, painted layer shown: {scene.Game.CurrentNail.Tex.enabled}");

		scene.BackButton.onClick.Invoke();
		SceneHost.Frame(0.02f);
		Show("back");
	}

	static int Painted(Texture2D texture) {
		// Counts texels with any alpha: a new stub texture starts as all-zero colours, so only
		// painted texels count.
		return texture.GetPixels().Count(c => c.a > 0);
	}

	static string Text(Vector3 v) {
		return $"({v.x:F2}, {v.y:F2}, {v.z:F2})";
	}

	static void Show(string step) {
		string[] active = new[] { scene.MainScreen, scene.OneNail, scene.DrawPalette.gameObject, scene.GradientPalette.gameObject, scene.ItemPalette.gameObject }
			.Where(o => o.activeSelf).Select(o => o.name).ToArray();
		Console.WriteLine($"{step}: state {scene.Game.State}, showing {string.Join(", ", active)}");
	}
}

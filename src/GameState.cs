/// <summary>
/// What the editor is doing: the main screen, placing accessories, painting or a gradient.
/// </summary>
public enum GameState {
	Menu,
	Item,
	Draw,
	Gradient
}

/// <summary>
/// A point in texture coordinates.
/// </summary>
public class Coordinates {
	public float X;
	public float Y;
}

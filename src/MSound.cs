/// <summary>
/// Volume of the sound effects, 0 to 1.
/// </summary>
public class MSound {
	public static float volume = 1;
}

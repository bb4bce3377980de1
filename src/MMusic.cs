/// <summary>
/// Volume of the music, 0 to 1.
/// </summary>
public class MMusic {
	public static float volume = 1;
}

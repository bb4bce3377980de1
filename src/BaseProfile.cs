/// <summary>
/// The player's settings; the volumes are full while nothing stores them.
/// </summary>
public class BaseProfile {
	public float soundVolume = 1;
	public float musicVolume = 1;
}

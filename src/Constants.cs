/// <summary>
/// Flags shared between scripts: whether play has started, and whether tilt steering was chosen.
/// </summary>
public class Constants {

	public static bool starttime;
	public static bool tiltcontrol;
}

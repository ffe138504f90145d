/// <summary>
/// The takedown type used in levels: UIcontrol copies it to Meleetypeattack, which picks the
/// melee setup "Set" + type. Type 0 is the failed takedown, so the default is type 1.
/// </summary>
public class Meleepage {
	public static int Meleecountselected = 1;
}

/// <summary>
/// What the main_menu and Play scenes share.
/// </summary>
public class Global {
	// 0 is practice, 1 is two players.
	public static int mode;
	public static string name1;
	public static string name2;
	// Indexes into flags.
	public static int p1;
	public static int p2;
	// Player 1 is on turn.
	public static bool player1;
	public static bool mnum;
}

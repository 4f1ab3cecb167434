/// <summary>
/// Static state shared by every script; gold starts at 500, multiplier 1.
/// </summary>
public class StaticArray {
	public static int totalGold = 500;
	public static int double_money = 1;
	public static int checklevel;
	public static int layerlevel;
	public static bool gameover;
}

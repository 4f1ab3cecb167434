// Stand-in for UniRate, the plug-in that asks the player to rate the app in its store; not rebuilt here: the
// call writes one line saying what it would show.
public class UniRate {
	public static readonly UniRate Instance = new UniRate ();

	public void RateIfNetworkAvailable () {
		System.Console.WriteLine ("[rate] the app store's rating page would open");
	}
}

// Stand-in for the analytics plug-in: the game only makes sure it exists; nothing is sent.
public class GoogleAnalytics {
	public static GoogleAnalytics Instance { get; } = new GoogleAnalytics();
}

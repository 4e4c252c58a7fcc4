// Stand-in for the store-rating plug-in: the player has not rated unless a test sets hasRated.
public class AVRatingsManager {
	public static AVRatingsManager Instance { get; } = new AVRatingsManager();

	public bool hasRated;

	public bool HasRated() => hasRated;
}

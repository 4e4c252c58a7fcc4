// Stand-in for the in-app purchase plug-in's product IDs: the game names the type only in a
// delegate and buys nothing, so no product is listed.
public enum AVInAppID {}

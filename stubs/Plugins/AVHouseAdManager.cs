// Stand-in for the house-ad plug-in that downloads the house-ad list: no server is reached, the
// request marks the list as downloaded at once.
using System;

public class AVHouseAdManager {
	public static AVHouseAdManager Instance { get; } = new AVHouseAdManager();

	public bool adsDownloaded;

	public void GetXMLFromServer(bool fromServer) {
		adsDownloaded = true;
		Console.WriteLine("House ads: list downloaded");
	}
}

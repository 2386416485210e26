/// <summary>
/// The ads watched since the game started; InventoryListing hides its ad buttons once one was
/// watched.
/// </summary>
public class AdWatchLimit {
	public static int adWatched;
}

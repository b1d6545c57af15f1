namespace GooglePlayGames.BasicApi.SavedGame {
	/// <summary>
	/// Values are explicit; zero is the cache-first default.
	/// </summary>
	public enum DataSource {
		// Prefer data from the local cache (offline).  This will usually be the
		// fastest to return, however the data may be stale.
		ReadCacheOrNetwork = 0x0,

		// Never use the cache use data from the network only (online).
		ReadNetworkOnly = 0x1
	}
}

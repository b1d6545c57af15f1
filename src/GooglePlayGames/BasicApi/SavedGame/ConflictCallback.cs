/*
 * Callback that gets both conflicting saved games with their data and a resolver to choose between
 * them.
 */
namespace GooglePlayGames.BasicApi.SavedGame {
	public delegate void ConflictCallback(IConflictResolver resolver, ISavedGameMetadata original, byte[] originalData, ISavedGameMetadata unmerged, byte[] unmergedData);

}

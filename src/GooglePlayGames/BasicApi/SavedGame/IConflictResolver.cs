namespace GooglePlayGames.BasicApi.SavedGame {
	/// <summary>
	/// Handed to ConflictCallback; pick either the original or unmerged metadata.
	/// </summary>
	public interface IConflictResolver {
		/// <summary>
		/// Chooses the metadata to resolve the conflict.
		/// </summary>
		/// <param name="chosenMetadata"> Chosen metadata. </param>
		void ChooseMetadata(ISavedGameMetadata chosenMetadata);
	}
}

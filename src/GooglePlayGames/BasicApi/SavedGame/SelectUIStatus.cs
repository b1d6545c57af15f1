namespace GooglePlayGames.BasicApi.SavedGame {
	/// <summary>
	/// The result of calling ShowSelectSavedGameUI.
	/// </summary>
	public enum SelectUIStatus {
		// A saved game has been successfully selected.
		SavedGameSelected = 1,

		// The user closed the UI, either by canceling or pressing back.
		UserClosedUI = 2,

		// Some sort of internal error occurred.
		InternalError = -1,

		// The operation timed out.
		TimeoutError = -2,

		// The user is not authenticated.
		AuthenticationError = -3,

		// The request was malformed.
		BadInputError = -4
	}
}

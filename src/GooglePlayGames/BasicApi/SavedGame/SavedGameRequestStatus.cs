namespace GooglePlayGames.BasicApi.SavedGame {
	/// <summary>
	/// The result of performing a Open or Write Request
	/// </summary>
	public enum SavedGameRequestStatus {
		// The request was successful.
		Success = 1,

		// Timeout while waiting for the resolution of a conflict.
		TimeoutError = -1,

		// Some sort of internal error occurred.
		InternalError = -2,

		// The user is not authenticated.
		AuthenticationError = -3,

		// The request was malformed.
		BadInputError = -4
	}
}

/*
 * Read-only details of a saved game: whether it is open, its file name, description, cover image,
 * playtime and last change time.
 */
using System;
using UnityEngine;

namespace GooglePlayGames.BasicApi.SavedGame {
	public interface ISavedGameMetadata {
		bool IsOpen { get; }

		string Filename {get;}

		string Description {get;}

		string CoverImageURL {get;}

		TimeSpan TotalTimePlayed {get;}

		DateTime LastModifiedTimestamp {get;}
	}
}

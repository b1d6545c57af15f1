/*
 * Ways to settle a saved game conflict: longest playtime, original or unmerged.
 */
using UnityEngine;

namespace GooglePlayGames.BasicApi.SavedGame {
	public enum ConflictResolutionStrategy {
		UseLongestPlaytime = 0x0,
		UseOriginal,
		UseUnmerged
	}
}

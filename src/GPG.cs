/*
 * Static holder for a single leaderboard identifier string constant.
 */
using UnityEngine;

public static class GPG {

	public const string leaderboard_leaders = "LEADERBOARD_ID_PLACEHOLDER";	
}

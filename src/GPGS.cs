/*
 * Static class exposing a leaderboard identifier constant, matching GPG's member name.
 */
using UnityEngine;

public static class GPGS {

	public const string leaderboard_leaders = "LEADERBOARD_ID_PLACEHOLDER";	
}

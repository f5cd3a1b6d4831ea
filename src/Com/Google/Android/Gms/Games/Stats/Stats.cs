/*
 * Starts a player-stats load through a GoogleApiClient and returns a pending result.
 */
using Com.Google.Android.Gms.Common.Api;
using Com.Google.Android.Gms.Games;

namespace Com.Google.Android.Gms.Games.Stats
{
	public interface Stats
	{
		PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
	}
}

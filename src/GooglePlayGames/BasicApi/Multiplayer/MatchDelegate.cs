/*
 * Callback given a turn-based match and whether to launch it automatically.
 */
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi.Multiplayer {
	public delegate void MatchDelegate(TurnBasedMatch match,
        bool shouldAutoLaunch);
}

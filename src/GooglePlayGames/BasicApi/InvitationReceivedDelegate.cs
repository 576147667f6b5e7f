/*
 * Callback given a received invitation and whether to auto-accept it.
 */
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi {
	public delegate void InvitationReceivedDelegate(
			Multiplayer.Invitation invitation, bool shouldAutoAccept);
}

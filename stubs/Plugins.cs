// Stand-ins for the AdMob plugin (an ad service: it only reports) and the Google Play Games types that
// the delegates in src/GooglePlayGames name (plain types).
using UnityEngine;

public class AdMobPlugin {
	public static void HideBannerView () { Debug.Log("AdMob: banner hidden"); }
}

namespace GooglePlayGames.BasicApi.Multiplayer {
	public class Invitation {
	}

	public class TurnBasedMatch {
	}
}

using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The game's ads caller. Its instance is set in Awake, before GamePlay's Awake loads the ads.
/// </summary>
public class CallingAdds : MonoBehaviour {

	public static CallingAdds instance;
	public string gameId;

	void Awake () {
		instance = this;
	}

	public void intersetialload () {
		Advertisement.Initialize (gameId);
	}

	public void intersetial () {
		if (Advertisement.IsReady ("video")) {
			Advertisement.Show ("video");
		}
	}
}

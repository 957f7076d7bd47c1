// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service that can't be reached here: an ad is
// ready once the service is initialized, and showing it logs the placement and reports it finished.
namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public System.Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		public static bool isInitialized;

		public static void Initialize (string gameId) {
			isInitialized = true;
			Debug.Log ("Advertisement.Initialize " + gameId);
		}

		public static bool IsReady (string placementId) {
			return isInitialized;
		}

		public static void Show (string placementId, ShowOptions showOptions = null) {
			Debug.Log ("Advertisement.Show " + placementId);
			if (showOptions != null && showOptions.resultCallback != null)
				showOptions.resultCallback (ShowResult.Finished);
		}
	}
}

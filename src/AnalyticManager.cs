/*
 * Starts Google Analytics tracking, then sends the loaded scene's name as a view.
 */
using UnityEngine;

public class AnalyticManager : MonoBehaviour {

	void Start () {
		SA_Singleton<AndroidGoogleAnalytics>.instance.StartTracking();
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendView( Application.loadedLevelName );
	}

}

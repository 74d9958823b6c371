/*
 * Shows a rewarded Unity Ads video and, only when it plays to the end, adds 10 coins to the shared
 * save data, saves it and refreshes the coin display on the tagged shop canvas. Start initializes
 * the ad service on supported platforms, and showAd registers HandleShowResult as the callback for
 * the ad's outcome.
 */
using UnityEngine;

using UnityEngine.Advertisements;

public class Ads : MonoBehaviour
{
    string gameId = "YOUR_UNITY_GAME_ID";
   
    public string placementId = "rewardedVideo";

    // Use this for initialization
    void Start()
    {

        if (Advertisement.isSupported)
        {
          	// The second argument is the Unity Ads test-mode flag.
          	Advertisement.Initialize(gameId, true);
        }


    }



    // Update is called once per frame
    void Update()
    {

    }



	public void showAd ()
	{
		ShowOptions options = new ShowOptions ();
		options.resultCallback = HandleShowResult;
		Advertisement.Show (placementId, options);
	
	
	}
	void HandleShowResult (ShowResult result)
	{
		// Skipped and failed videos only log a message and grant nothing.
		if (result == ShowResult.Finished) {
			LoadingData.data.numeroMonedas += 10;

			LoadingData.Save ();

			GameObject.FindGameObjectWithTag (Tags.CANVAS).GetComponent<CanvasTienda> ().monedas();
            

		} else if (result == ShowResult.Skipped) {
			Debug.LogWarning ("Video was skipped - Do NOT reward the player");

		} else if (result == ShowResult.Failed) {
			Debug.LogError ("Video failed to show");
		}
	}
}

/*
 * Opens the Google Play leaderboard, connecting first when needed and showing the board once the
 * connection succeeds. canRetrigger stops openLeaderBoard from starting a second connect while an
 * attempt is pending.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class LeaderBoards : MonoBehaviour {

	public const string LEADERBOARDID = "YOUR_LEADERBOARD_ID";
	private bool canRetrigger = true;

	public void openLeaderBoard(){
		// While connecting, or while a connect is pending, a tap does nothing.
		if(GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED && GooglePlayConnection.state != GPConnectionState.STATE_CONNECTING && canRetrigger){
			connect ();
		}else if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED){
			GooglePlayManager.instance.ShowLeaderBoardById (LEADERBOARDID);
		}
	}

	public void connect(){
		if(GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED && GooglePlayConnection.state != GPConnectionState.STATE_CONNECTING){
			// The handler is added for each attempt and removed inside the handler, so it is
			// subscribed at most once per attempt.
			GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
			canRetrigger = false;
			GooglePlayConnection.instance.connect();
		}
	}

	public void submitScore(string name){
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED){
			// The score is read from ObscuredPrefs under the given key, and it is skipped without
			// notice when not connected.
			GooglePlayManager.instance.SubmitScoreById (LEADERBOARDID, ObscuredPrefs.GetInt(name));
		}
	}
		
	void ActionConnectionResultReceived (GooglePlayConnectionResult result) {
		GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
		if (result.IsSuccess) {
			// On success the best score is submitted before the board opens; either result lets
			// the next tap try again.
			canRetrigger = true;
			PlayerPrefs.SetInt ("Connected", 1);
			submitScore("PearlDiverBestScore");
			GooglePlayManager.instance.ShowLeaderBoardById (LEADERBOARDID);
		} else {
			Debug.Log ("Connection failed with code: " + result.code); 
			canRetrigger = true;
		}
	}
} 

// Stand-in for the Android plug-in's Google Play sign-in and leaderboards, a sign-in service that
// isn't rebuilt here. connect answers at once through the event; the board keeps the best score
// submitted for each id and prints it when shown.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }

public class GooglePlayConnectionResult
{
    public int code;

    public bool IsSuccess { get { return code == 0; } }
}

public class GooglePlayConnection
{
    // A test's own setting: the next connect fails with this code (0 lets it succeed).
    public int failNextWithCode;
    GPConnectionState current = GPConnectionState.STATE_DISCONNECTED;
    Action<GooglePlayConnectionResult> listeners;

    public static GooglePlayConnection instance { get { return Engine.Service<GooglePlayConnection>(); } }

    public static GPConnectionState state { get { return instance.current; } }

    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived
    {
        add { instance.listeners += value; }
        remove { instance.listeners -= value; }
    }

    public void connect()
    {
        current = GPConnectionState.STATE_CONNECTING;
        GooglePlayConnectionResult result = new GooglePlayConnectionResult { code = failNextWithCode };
        failNextWithCode = 0;
        current = result.IsSuccess ? GPConnectionState.STATE_CONNECTED : GPConnectionState.STATE_DISCONNECTED;
        Debug.Log(result.IsSuccess ? "Google Play: signed in" : "Google Play: sign-in failed");
        if (listeners != null)
            listeners(result);
    }
}

public class GooglePlayManager
{
    readonly Dictionary<string, long> board = new Dictionary<string, long>();

    public static GooglePlayManager instance { get { return Engine.Service<GooglePlayManager>(); } }

    public void SubmitScoreById(string leaderboardId, long score)
    {
        long best;
        board.TryGetValue(leaderboardId, out best);
        board[leaderboardId] = Math.Max(best, score);
        Debug.Log("Leaderboard: submitted " + score);
    }

    public void ShowLeaderBoardById(string leaderboardId)
    {
        long best;
        board.TryGetValue(leaderboardId, out best);
        Debug.Log("Leaderboard: shown, best " + best);
    }
}

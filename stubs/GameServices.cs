// Stands in for the Stans Assets Google Play / Ultimate Mobile game services (UM_GameServiceManager, GooglePlayManager,
// Singleton<T>, namespaces SA.*): sign-in with its events, achievements and scores kept, the UIs printed.
using System;
using System.Collections.Generic;
using UnityEngine;
using SA.Common.Models;

namespace SA.Common.Pattern
{
	// One hidden object per type, made on first use and again after a scene load destroyed it.
	public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T instance;

		public static T Instance {
			get {
				if (!instance) instance = new GameObject (typeof (T).Name).AddComponent<T> ();
				return instance;
			}
		}
	}
}

namespace SA.Common.Models
{
	public enum UM_ConnectionState { UNDEFINED, CONNECTING, CONNECTED, DISCONNECTED }
}

namespace SA.Android.App
{
	// Sign-in, kept static as the service outlives scenes; the connection completes on the frame after Connect.
	public class UM_GameServiceManager : SA.Common.Pattern.Singleton<UM_GameServiceManager>
	{
		public static event Action OnPlayerConnected;
		public static event Action OnPlayerDisconnected;

		public static readonly List<string> Achievements = new List<string> ();
		public static readonly Dictionary<string, long> Scores = new Dictionary<string, long> ();
		static UM_ConnectionState state;

		public UM_ConnectionState ConnectionSate { get { return state; } }

		public void Connect ()
		{
			if (state != UM_ConnectionState.CONNECTED) state = UM_ConnectionState.CONNECTING;
		}

		void Update ()
		{
			if (state != UM_ConnectionState.CONNECTING) return;
			state = UM_ConnectionState.CONNECTED;
			Host.Out.WriteLine ("GooglePlay: connected");
			if (OnPlayerConnected != null) OnPlayerConnected ();
		}

		public void Disconnect ()
		{
			state = UM_ConnectionState.DISCONNECTED;
			Host.Out.WriteLine ("GooglePlay: disconnected");
			if (OnPlayerDisconnected != null) OnPlayerDisconnected ();
		}

		public void UnlockAchievement (string id)
		{
			if (state != UM_ConnectionState.CONNECTED) {
				Host.Out.WriteLine ("GooglePlay: not connected, achievement " + id + " not sent");
				return;
			}
			if (!Achievements.Contains (id)) Achievements.Add (id);
			Host.Out.WriteLine ("GooglePlay: achievement " + id + " unlocked");
		}

		public void SubmitScore (string leaderboardId, long score)
		{
			if (state != UM_ConnectionState.CONNECTED) {
				Host.Out.WriteLine ("GooglePlay: not connected, score " + score + " not sent");
				return;
			}
			long best;
			if (!Scores.TryGetValue (leaderboardId, out best) || score > best) Scores [leaderboardId] = score;
			Host.Out.WriteLine ("GooglePlay: score " + score + " submitted to " + leaderboardId);
		}

		public static void HostReset ()
		{
			state = UM_ConnectionState.UNDEFINED;
			Achievements.Clear ();
			Scores.Clear ();
			OnPlayerConnected = OnPlayerDisconnected = null;
		}
	}
}

namespace SA.Android.GMS.Games
{
	public enum GPConnectionState { STATE_UNCONFIGURED, STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }

	public class GooglePlayManager : SA.Common.Pattern.Singleton<GooglePlayManager>
	{
		public void ShowAchievementsUI ()
		{
			Host.Out.WriteLine ("GooglePlay: achievements UI [" + string.Join (", ", SA.Android.App.UM_GameServiceManager.Achievements) + "]");
		}

		public void ShowLeaderBoardsUI ()
		{
			List<string> rows = new List<string> ();
			foreach (KeyValuePair<string, long> s in SA.Android.App.UM_GameServiceManager.Scores) rows.Add (s.Key + " " + s.Value);
			Host.Out.WriteLine ("GooglePlay: leaderboards UI [" + string.Join (", ", rows) + "]");
		}
	}
}

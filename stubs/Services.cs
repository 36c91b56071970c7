// Stand-ins for the services the game talks to, written from its calls (not the vendors' code):
// ads (a placeholder video), the social platform (a local one, in memory) and the push service.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		// hay un video de relleno listo, salvo que un test diga otra cosa
		public static bool listo = true;
		public static bool IsReady (string placementId) { return listo; }
		public static void Show () { Debug.Log ("Advertisement: placeholder video played"); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public class LocalUser
	{
		public bool authenticated { get; private set; }
		public void SetAuthenticated (bool value) { authenticated = value; }

		// contesta true en el frame siguiente
		public void Authenticate (Action<bool> callback) { Motor.Luego (() => { authenticated = true; callback (true); }); }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static LocalUser localUser { get; private set; } = new LocalUser ();
		public static readonly Dictionary<string, long> scores = new Dictionary<string, long> ();
		public static readonly Dictionary<string, double> achievements = new Dictionary<string, double> ();

		public static void ReportScore (long score, string board, Action<bool> callback) { Guarda (scores, board, score, callback); }
		public static void ReportProgress (string achievementID, double progress, Action<bool> callback) { Guarda (achievements, achievementID, progress, callback); }
		public static void ShowLeaderboardUI () { Debug.Log ("Leaderboard: " + string.Join (", ", scores)); }
		public static void ShowAchievementsUI () { Debug.Log ("Achievements: " + string.Join (", ", achievements)); }

		static void Guarda<T> (Dictionary<string, T> donde, string id, T valor, Action<bool> callback)
		{
			donde[id] = valor;
			Debug.Log ("Social: " + id + " = " + valor);
			callback (true);
		}

		internal static void Reinicia () { localUser = new LocalUser (); scores.Clear (); achievements.Clear (); }
	}
}

// No push service here: keeps and logs the tags it is sent
public static class OneSignal
{
	public static readonly Dictionary<string, string> tags = new Dictionary<string, string> ();

	public static void SendTags (Dictionary<string, string> nuevos)
	{
		foreach (KeyValuePair<string, string> t in nuevos) tags[t.Key] = t.Value;
		Debug.Log ("OneSignal tags: " + string.Join (", ", nuevos.Select (t => t.Key + "=" + t.Value)));
	}
}

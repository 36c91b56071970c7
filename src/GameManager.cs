using UnityEngine;

/// <summary>
/// Inicio de sesion, logros y marcadores a traves de Social. Se crea al pedirlo y sigue entre escenas.
/// </summary>
public class GameManager : MonoBehaviour {

	private static GameManager instance;
	private bool authenticating;

	public static GameManager Instance {
		get {
			if (!instance) {
				GameObject go = new GameObject ("GameManager");
				DontDestroyOnLoad (go);
				instance = go.AddComponent<GameManager> ();
			}
			return instance;
		}
	}

	public bool Authenticating {
		get { return authenticating; }
	}

	public bool Authenticated {
		get { return Social.localUser.authenticated; }
	}

	//no hace nada si ya esta conectado o conectandose
	public void Authenticate () {
		if (Authenticated || authenticating)
			return;
		authenticating = true;
		Social.localUser.Authenticate ((bool success) => {
			authenticating = false;
			Debug.Log ("Sign-in: " + success);
		});
	}

	public void SignOut () {
		Social.localUser.SetAuthenticated (false);
	}

	public void ShowAchievementsUI () {
		Social.ShowAchievementsUI ();
	}

	public void ShowLeaderboardUI () {
		Social.ShowLeaderboardUI ();
	}

	public void UnlockAchievement (string id) {
		Social.ReportProgress (id, 100.0, (bool success) => { });
	}
}

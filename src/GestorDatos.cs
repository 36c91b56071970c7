/*
 * Keeps the best score, reports it to the platform leaderboard, and drives sign-in, the
 * achievements and leaderboard screens, and achievement unlocks through GameManager.Instance.
 * GestorCosas calls Mandar when the player dies. Achievements are stored as local PlayerPrefs
 * flags whether or not the player is online.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class GestorDatos : MonoBehaviour {


	public AudioClip UiBeepFx;
	public GameObject bgmas;

	private int userCancelled;

	public Text logintx;
	/// <summary>
	/// key and _total hold BestTop masked with XOR, so the plain score is never kept in a field.
	/// </summary>
	int key, _total, oldPto;

	//Guarda la puntuación en memoria cifrada con una clave aleatoria
	public int BestTop 
	{
		get
		{
			return _total ^ key;
		}
		set
		{
			// Each set draws a new key, so _total changes even when the same score is stored
			// again. Example: value 120 with key 5 stores 125, and the getter computes 125 ^ 5 =
			// 120.
			key = UnityEngine.Random.Range(0, int.MaxValue);
			_total = value ^ key;
		}
	}

	void Awake()
	{
		// "Conectado" is set to 1 on sign-out and back to 0 when the achievements or scores screen
		// is opened.
		userCancelled = PlayerPrefs.GetInt("Conectado");
	} 

	/// <summary>
	/// The best of this run's points and the saved best is saved and reported.
	/// </summary>
	public void Mandar()
	{
		// The larger of this run's points and the saved best is kept, so the saved best never goes
		// down. For example, a run of 40 with a saved 75 stores and reports 75 again.
		BestTop = Math.Max (MasterCore.misPtos, PlayerPrefs.GetInt ("BestTop"));
		PlayerPrefs.SetInt("BestTop",BestTop); 
		Social.ReportScore(BestTop, "YOUR_LEADERBOARD_ID", (bool success) => {
			// handle success or failure
		});
	}

	void Start()
	{
		GameManager.Instance.Authenticate ();
	}

	void Beep()
	{
		AudioSource.PlayClipAtPoint (UiBeepFx, Vector3.zero);
	}

	public void OnSignIn()
	{
		// Taps are ignored while an authentication is still in progress.
		if (GameManager.Instance.Authenticating)
			return;

		Beep ();
		if (GameManager.Instance.Authenticated)
		{
			Beep ();
			GameManager.Instance.SignOut ();
			logintx.text = "LogOut";
			userCancelled = 1;
			PlayerPrefs.SetInt ("Conectado",1);
		}
		else
		{
			
			GameManager.Instance.Authenticate();
			logintx.text = "Connecting";
		}
	}

	public void OnAchievements()
	{
		Beep();
		GameManager.Instance.ShowAchievementsUI ();
		userCancelled = 0;
		PlayerPrefs.SetInt ("Conectado",0);
		if (!GameManager.Instance.Authenticated)
		{
			GameManager.Instance.Authenticate();
		}
	}

	public void OnHighScores()
	{
		Beep();
		GameManager.Instance.ShowLeaderboardUI ();
		if (!GameManager.Instance.Authenticated)
		{
			GameManager.Instance.Authenticate ();
			GameManager.Instance.ShowLeaderboardUI ();
		}
		userCancelled = 0;
		PlayerPrefs.SetInt ("Conectado",0);
	}

	public void CheckLogro(int cual) //Desbloquea el logro si esta conectado y lo guarda en local
	{
		// Values outside 0 to 6 do nothing.
		switch (cual)
		{
		case 0:
			if (GameManager.Instance.Authenticated)
			{
				GameManager.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_0");
			}
			PlayerPrefs.SetInt ("Vegeta",1);
			break;
		case 1:
			if (GameManager.Instance.Authenticated)
			{
				GameManager.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_1");
			}
			PlayerPrefs.SetInt ("ThugLife",1);
			break;
		case 2:
			if (GameManager.Instance.Authenticated)
			{
				GameManager.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_2");
			}
			PlayerPrefs.SetInt ("OnePunch",1);
			break;
		case 3:
			if (GameManager.Instance.Authenticated)
			{
				GameManager.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_3");
			}
			PlayerPrefs.SetInt ("Cthulhu",1);
			break;
		case 4:
			if (GameManager.Instance.Authenticated)
			{
				GameManager.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_4");
			}
			PlayerPrefs.SetInt ("Goku",1);
			break;
		case 5:
			if (GameManager.Instance.Authenticated)
			{
				GameManager.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_5");
			}
			PlayerPrefs.SetInt ("DarthVader",1);
			break;
		case 6:
			if (GameManager.Instance.Authenticated)
			{
				GameManager.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_6");
			}
			PlayerPrefs.SetInt ("BobaFett",1);
			break;


		}
	}
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Manda al servicio de push las estadisticas guardadas del jugador como etiquetas.
/// </summary>
public class OneSigSt : MonoBehaviour {

	public void SendCosas () {
		Dictionary<string, string> tags = new Dictionary<string, string> ();
		tags.Add ("Partidas", PlayerPrefs.GetInt ("Partidas").ToString ());
		tags.Add ("BestTop", PlayerPrefs.GetInt ("BestTop").ToString ());
		OneSignal.SendTags (tags);
	}
}

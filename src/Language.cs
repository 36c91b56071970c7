using UnityEngine;

/// <summary>
/// Idioma del juego: se guarda para que la escena recargada arranque en el.
/// </summary>
public static class Language {

	public static void SwitchLanguage (string lang) {
		PlayerPrefs.SetString ("Language", lang);
	}
}

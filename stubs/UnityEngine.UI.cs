// Stand-in for Unity's UI, scene loading and events (not Unity's code): nothing is drawn.
using UnityEngine;

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public float alpha = 1;

		// sin renderer: solo cambia el alfa de la imagen
		public void CrossFadeAlpha (float alpha, float duration, bool ignoreTimeScale) { this.alpha = alpha; }
	}

	public class Text : Behaviour { public string text = ""; }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// la carga se hace al final del frame
		public static void LoadScene (string sceneName) { Motor.PideCarga (sceneName, null); }

		public static AsyncOperation LoadSceneAsync (string sceneName)
		{
			AsyncOperation op = new AsyncOperation ();
			Motor.PideCarga (sceneName, op);
			return op;
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction ();
}

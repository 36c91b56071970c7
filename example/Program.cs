// Does the engine's part for the game's scripts: builds the scenes as the editor laid them (blank placeholder
// art), runs the frames on the engine stand-in (stubs/) and takes typed commands, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using UnityConstants;

public static class Escenas
{
	// el heroe de cada indice de miPlayer y del carrusel, y su decorado como en NewSuelo
	public static readonly string[] heroes = { "Creepers", "EnderMen", "Esteve", "Hann Solo", "Jedi", "TRooper", "B2D2", "Cap trooper", "Finn", "Poe Daemon", "Ren", "Dogi" };
	static readonly string[] decorados = { "EsceMine", "EsceMine", "EsceMine", "EsceMario", "EsceMario", "EsceIron", "EsceIron", "EsceIron", "EsceBatm", "EsceBatm", "EsceBatm", "EsceMario" };
	static readonly string[] ocultos = { "MenuWP", "menulg", "MenuDead", "MenuSlot", "CarteExit", "tutorial", "bckgCompraPj", "bckgAvisoSet", "BloqueCompr", "Todopj", "BloqueWeapo" };

	public static void Registra ()
	{
		Motor.Escena ("Load", 0, () => new GameObject ("OnLoad").AddComponent<OnLoad> ());
		Motor.Escena ("Play", 1, Play);
	}

	static T Pon<T> (string nombre) where T : Component, new () { return new GameObject (nombre).AddComponent<T> (); }

	static Behaviour Apaga (Behaviour b)
	{
		b.enabled = false;
		return b;
	}

	static GameObject Prefab (string nombre, string tag, Vector3 pos)
	{
		GameObject p = Motor.Prefab (nombre);
		p.tag = tag;
		p.transform.position = pos;
		p.AddComponent<Collider> ().radius = 1f;
		return p;
	}

	static void Play ()
	{
		// PoolManager despierta el primero, como en el orden de ejecucion del proyecto
		PoolManager pools = Pon<PoolManager> ("Pools");
		GameObject[] esce = new[] { "EsceIron", "EsceBatm", "EsceMario", "EsceMine", "EsceStar", "EsceJakku" }.Select (Motor.Prefab).ToArray ();
		GameObject Esce (string n) => esce.First (e => e.name == n);
		pools.prefabs = esce.Append (Prefab ("Zombi", Tags.Enemigo, new Vector3 (5, 0, 0))).Append (Prefab ("Gema", Tags.Gema, new Vector3 (5, 0, 0))).ToArray ();

		GameObject[] miPlayer = new GameObject[heroes.Length];
		for (int i = 0; i < heroes.Length; i++) {
			miPlayer[i] = Prefab (heroes[i], Tags.Player, Vector3.zero);
			miPlayer[i].AddComponent<ControlHero> ().decorado = Esce (decorados[i]);
		}

		GestorCosas g = Pon<GestorCosas> ("Gestor");
		g.miPlayer = miPlayer;
		g.TiraLocos = Pon<Invocando> ("Invocando");
		g.TiraLocos.locos = new[] { "Zombi", "Gema" };
		g.TiraLocos.enabled = false;
		g.miMAster = Pon<GestorDatos> ("Datos");
		g.miMAster.logintx = Pon<Text> ("logintx");
		g.miOne = Pon<OneSigSt> ("OneSignal");
		g.miDeco = Pon<CreaBack> ("Deco");
		g.miDeco.transform.position = new Vector3 (0, 0, 500);
		Pon<MasterCore> ("MasterCore");
		g.Logo = Pon<Image> ("Logo");
		g.Logo.enabled = false;
		g.LogoOut = Pon<Animation> ("LogoOut");
		g.miAudio = Pon<AudioSource> ("Audio");
		g.aPlay = new AudioClip ();

		// la tienda de heroes: los mismos heroes en los mismos indices, luego los especiales
		SwipeCS3D swipe = Pon<SwipeCS3D> ("GesSwipePJ");
		swipe.obj = heroes.Concat (new[] { "Random", "???", "MinePack", "StarsPack" }).Select (n => new GameObject (n).transform).ToArray ();
		swipe.ominePack = swipe.obj[heroes.Length + 2].gameObject;
		swipe.oStarsPack = swipe.obj[heroes.Length + 3].gameObject;
		swipe.Name = Pon<Text> ("Name");
		swipe.MonedaS = Pon<Text> ("MonedaS");
		swipe.Coste = Pon<Image> ("Coste");
		swipe.Nada = new Sprite { name = "Nada" };
		swipe.Comp = new Sprite { name = "Comp" };
		swipe.Speci = new Sprite { name = "Speci" };
		swipe.miGestor = g;
		g.EligePj = swipe.gameObject;

		// los paneles y textos que solo necesitan un objeto
		foreach (FieldInfo f in typeof (GestorCosas).GetFields ().Where (f => f.GetValue (g) == null)) {
			if (f.FieldType == typeof (GameObject)) f.SetValue (g, new GameObject (f.Name));
			if (f.FieldType == typeof (Canvas)) f.SetValue (g, Apaga (Pon<Canvas> (f.Name)));
			if (f.FieldType == typeof (Text)) f.SetValue (g, Apaga (Pon<Text> (f.Name)));
		}
		foreach (string n in ocultos.Append ("EligePj")) ((GameObject)typeof (GestorCosas).GetField (n).GetValue (g)).SetActive (false);

		// despues del Gestor, que guarda el heroe de la primera vez
		ReplicaFondo replica = Pon<ReplicaFondo> ("ReplicaFondo");
		replica.delSuelo = replica.gameObject.AddComponent<SpriteRenderer> ();
		replica.delSuelo.sprite = new Sprite { bounds = new Bounds (Vector3.zero, new Vector3 (0, 100.6f, 0)) };
		foreach (FieldInfo f in typeof (ReplicaFondo).GetFields (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where (f => f.FieldType == typeof (string))) f.SetValue (replica, f.Name);
		NewSuelo suelo = Pon<NewSuelo> ("Suelo");
		foreach (FieldInfo f in typeof (NewSuelo).GetFields (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) f.SetValue (suelo, Esce (f.Name));

		Purchaser compras = Pon<Purchaser> ("Compras");
		compras.misListos = heroes.Select (h => Regex.Replace (h, @"\s+", "").ToLower ()).Concat (new[] { "minepack", "starspack", "50kGemas" }).ToList ();
		compras.lalola = "PLACEHOLDER_GOOGLE_PLAY_KEY";
		compras.miGestor = g;

		Pon<PoleaCosas> ("PoleaCosas").Loco1 = "Zombi";
		PruebasInvoca pruebas = Pon<PruebasInvoca> ("PruebasInvoca");
		pruebas.Lanza = "Zombi";
		pruebas.Lanza2 = Prefab ("Misil", Tags.Misil, Vector3.zero);
		pruebas.salida = new GameObject ("Salida").transform;
		pruebas.salida.position = new Vector3 (-5, 0, 0);
	}
}

public static class Program
{
	public static void Main ()
	{
		Escenas.Registra ();
		Motor.GuardaPrefs (Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.ApplicationData), "unity-standin", "prefs.json"));
		Motor.Carga ("Load");
		Motor.Corre (1f);
		string linea;
		while (!Motor.salir && (linea = Console.ReadLine ()) != null) Ordena (linea);
	}

	public static void Ordena (string linea)
	{
		string[] p = linea.Split (' ', 4, StringSplitOptions.RemoveEmptyEntries);
		if (p.Length == 0) return;
		switch (p[0]) {
		case "tap":
			Toca (p[1], p[2], p.Length > 3 ? p[3] : null);
			Motor.Frame ();
			break;
		case "key":
			Motor.Pulsa (Enum.Parse<KeyCode> (p[1]));
			break;
		case "drag":
			Motor.Raton (true, Screen.width / 2, Screen.height / 2);
			Motor.Raton (true, Screen.width / 2 + float.Parse (p[1], CultureInfo.InvariantCulture), Screen.height / 2);
			Motor.Raton (false, 0, 0);
			break;
		case "wait":
			Motor.Corre (float.Parse (p[1], CultureInfo.InvariantCulture));
			break;
		case "show":
			Muestra ();
			break;
		default:
			Console.WriteLine ("commands: tap OBJECT METHOD [ARG], key NAME, drag DX, wait SECONDS, show");
			break;
		}
	}

	// Como el OnClick de un boton: el metodo publico de un componente del objeto activo con ese nombre
	static void Toca (string objeto, string metodo, string arg)
	{
		GameObject o = GameObject.Find (objeto);
		foreach (MonoBehaviour c in o ? o.GetComponents<MonoBehaviour> () : new MonoBehaviour[0]) {
			MethodInfo m = c.GetType ().GetMethod (metodo);
			if (m == null) continue;
			object[] args = m.GetParameters ().Select (pi => pi.ParameterType.IsEnum ? Enum.Parse (pi.ParameterType, arg) : Convert.ChangeType (arg, pi.ParameterType, CultureInfo.InvariantCulture)).ToArray ();
			try { m.Invoke (c, args); } catch (TargetInvocationException e) { Motor.Error (e.InnerException); }
			return;
		}
		Console.WriteLine ("no " + objeto + "." + metodo);
	}

	// Lo que ve el jugador y lo guardado
	static void Muestra ()
	{
		GestorCosas g = GameObject.Find ("Gestor").GetComponent<GestorCosas> ();
		Console.WriteLine ("estado: " + GestorCosas.estado + ", puntos: " + MasterCore.misPtos + ", heroe en " + GestorCosas.miBoss.position);
		Console.WriteLine ("panels: " + string.Join (", ", typeof (GestorCosas).GetFields (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select (f => f.GetValue (g)).Where (v => v is GameObject p && p.activeSelf || v is Canvas c && c.enabled).Select (v => ((UnityEngine.Object)v).name)));
		Console.WriteLine ("texts: " + string.Join (", ", Motor.objetos.Where (x => x.activeSelf).SelectMany (x => x.GetComponents<Text> ()).Where (t => t.enabled && t.text != "").Select (t => t.gameObject.name + "='" + t.text + "'")));
		Console.WriteLine ("prefs: " + Motor.Prefs ());
	}
}

/*
 * One test per job. Each starts from the Juego base state and drives the game with Ordena
 * commands: tap an object's method with arguments, wait seconds, drag a distance or press a key.
 * It then checks prefs, the static game state, scene objects, and what Social, OneSignal and
 * UnityPurchasing recorded. Together they cover startup, ads, play, death, continuing, Escape,
 * menus, language, sign-in, achievements, the hero carousel, purchases, backdrops and spawners.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

// Un test por trabajo de shared/JOBS.md
public class Trabajos : Juego
{
	[Fact]
	public void T01_Arranque ()
	{
		Arranca ();
		Assert.Contains ("Loading complete", log.ToString ());
		// A first run marks GuardaPrimer, picks hero 11, unlocks Dogi and counts no games.
		Assert.Equal (new[] { 1, 11, 1, 0 }, new[] { Pref ("GuardaPrimer"), Pref ("PlayerActual"), Pref ("Dogi"), Pref ("Partidas") });
		Assert.Equal ("Dogi(Clone)", GestorCosas.miBoss.name);
		Assert.Equal ("EsceMario", Gestor.miDeco.queEscena.name);
		// The first backdrop clone sits at z 500, and the hero starts at z 0.
		Assert.Contains (Motor.objetos, o => o.activeSelf && o.name == "EsceMario(Clone)" && o.transform.position.z == 500);
		Assert.Equal (0f, GestorCosas.miBoss.position.z);
		Assert.Equal (GestorCosas.Estados.Menude, GestorCosas.estado);
		Assert.True (Gestor.MenuPlay.enabled);
	}

	[Fact]
	public void T02_Anuncios ()
	{
		// The counter of 1 runs out on the first load, so the video plays and the counter resets
		// to 5.
		GestorCosas.contadorAds = 1;
		Arranca ();
		Assert.Contains ("placeholder video played", log.ToString ());
		Assert.Equal (5, GestorCosas.contadorAds);
	}

	[Fact]
	public void T03_EmpiezaPartida ()
	{
		Arranca ();
		// Starting play resets the score of 7, to 0 or 1.
		MasterCore.misPtos = 7;
		Ordena ("tap Gestor NoUpdate");
		Assert.Equal (GestorCosas.Estados.Jugando, GestorCosas.estado);
		Assert.InRange (MasterCore.misPtos, 0, 1);
		Assert.False (Gestor.TocaStart.activeSelf || Gestor.ActivaParti.activeSelf || Gestor.Manita.activeSelf);
		Assert.Equal (1, Pref ("Partidas"));
		// After 2.1 s the hero is past z 20, and zombies or gems have been spawned past z 40.
		Ordena ("wait 2.1");
		Assert.True (GestorCosas.miBoss.position.z > 20);
		Assert.Contains (Motor.objetos, o => o.activeSelf && o.transform.position.z > 40 && (o.name == "Zombi(Clone)" || o.name == "Gema(Clone)"));
	}

	[Fact]
	public void T04_Juego ()
	{
		Arranca ();
		Ordena ("wait 1");
		// The score does not rise while in the menu.
		Assert.Equal (0, MasterCore.misPtos);
		Ordena ("tap Gestor NoUpdate", "wait 1");
		// After 1 s of play the score is about 10.
		Assert.InRange (MasterCore.misPtos, 9, 11);
		// A gem 2 units ahead is collected within 0.5 s: Piedras becomes 1 and the gem is
		// deactivated.
		GameObject gema = Delante ("Gema", 2);
		Ordena ("wait 0.5");
		Assert.Equal (1, Pref ("Piedras"));
		Assert.False (gema.activeSelf);
		// A zombie 2 units ahead kills the hero, and the hero then stops moving.
		Delante ("Zombi", 2);
		Ordena ("wait 0.5");
		Assert.Equal (GestorCosas.Estados.Morir, GestorCosas.estado);
		float z = GestorCosas.miBoss.position.z;
		Ordena ("wait 0.5");
		Assert.Equal (z, GestorCosas.miBoss.position.z);
	}

	[Fact]
	public void T05_Muerte ()
	{
		Arranca ();
		// A forced death freezes the score and shows the dead menu. It also stores the score as
		// BestTop, posts it to the leaderboard and sends OneSignal tags as strings.
		Ordena ("tap Gestor NoUpdate", "wait 1", "tap Gestor Estadeando Morir");
		int ptos = MasterCore.misPtos;
		Ordena ("wait 1");
		Assert.Equal (ptos, MasterCore.misPtos);
		Assert.True (Gestor.MenuDead.activeSelf && Gestor.MenuPlay.enabled);
		Assert.Equal (ptos, Pref ("BestTop"));
		Assert.Equal (ptos, Social.scores["YOUR_LEADERBOARD_ID"]);
		Assert.Equal ("1", OneSignal.tags["Partidas"]);
		Assert.Equal (ptos.ToString (), OneSignal.tags["BestTop"]);
		// una partida peor no borra el record
		Ordena ("tap Gestor aMain", "wait 1", "tap Gestor NoUpdate", "tap Gestor Estadeando Morir");
		Assert.Equal (ptos, Pref ("BestTop"));
	}

	[Fact]
	public void T06_Continua ()
	{
		Arranca ();
		Ordena ("tap Gestor NoUpdate", "wait 1", "tap Gestor Estadeando Morir");
		int ptos = MasterCore.misPtos;
		Ordena ("tap Gestor Estadeando Continuar", "wait 1");
		Assert.Equal (GestorCosas.Estados.Jugando, GestorCosas.estado);
		Assert.False (Gestor.MenuDead.activeSelf);
		// Continuing resumes play with the score still rising and counts a second game.
		Assert.True (MasterCore.misPtos > ptos + 5);
		Assert.Equal (2, Pref ("Partidas"));
	}

	[Fact]
	public void T07_Escape ()
	{
		Arranca ();
		// Escape in the menu opens the exit card. After CancelExit, a further Escape leaves it
		// closed.
		Ordena ("key Escape");
		Assert.True (Gestor.CarteExit.activeSelf);
		Ordena ("tap Gestor CancelExit", "key Escape");
		Assert.False (Gestor.CarteExit.activeSelf);
		// Escape 1.4 s into play pauses the game.
		Ordena ("tap Gestor NoUpdate", "wait 1.4", "key Escape");
		Assert.Equal (GestorCosas.Estados.EnPausa, GestorCosas.estado);
		float z = GestorCosas.miBoss.position.z;
		// Another Escape 1 s into the pause leaves it paused, with the hero still.
		Ordena ("wait 1", "key Escape");
		Assert.Equal (GestorCosas.Estados.EnPausa, GestorCosas.estado);
		Assert.Equal (z, GestorCosas.miBoss.position.z);
		// An Escape 1.5 s into the pause resumes play.
		Ordena ("wait 0.5", "key Escape");
		Assert.Equal (GestorCosas.Estados.Jugando, GestorCosas.estado);
		GestorCosas viejo = Gestor;
		// Escape 1.5 s after death reloads the scene into the menu.
		Ordena ("tap Gestor Estadeando Morir", "wait 1.5", "key Escape", "wait 0.1");
		Assert.NotSame (viejo, Gestor);
		Assert.Equal (GestorCosas.Estados.Menude, GestorCosas.estado);
		// Exit sets Motor.salir.
		Ordena ("wait 1.5", "key Escape", "tap Gestor Exit");
		Assert.True (Motor.salir);
	}

	[Fact]
	public void T08_Menus ()
	{
		Arranca ();
		GestorCosas g = Gestor;
		// Each menu button shows its own panels and hides those of the previous menu.
		Ordena ("tap Gestor ComprasPJ");
		Assert.True (g.EligePj.activeSelf && g.MenuSPj.enabled && g.BloqueCompr.activeSelf && g.Todopj.activeSelf);
		Assert.False (g.MenuPlay.enabled || g.MainCamera.activeSelf || g.MenuWP.activeSelf || g.MenuSlot.activeSelf);
		Ordena ("tap Gestor ComprasWP");
		Assert.True (g.MenuWP.activeSelf && g.BloqueWeapo.activeSelf);
		Assert.False (g.EligePj.activeSelf || g.MenuSPj.enabled || g.Todopj.activeSelf);
		Ordena ("tap Gestor SlotsWin");
		Assert.True (g.MenuSlot.activeSelf);
		Assert.False (g.MenuWP.activeSelf || g.BloqueWeapo.activeSelf);
		Ordena ("tap Gestor Muerto", "tap Gestor aSetting");
		Assert.True (g.MenuSett.enabled);
		Assert.False (g.MenuDead.activeSelf || g.elRegal.activeSelf);
		Ordena ("tap Gestor SacaLg");
		Assert.True (g.menulg.activeSelf && !g.MenuSett.enabled);
		Ordena ("tap Gestor QuitaLg", "tap Gestor ActAvisoPj true", "tap Gestor ActAvisoSet true");
		Assert.True (!g.menulg.activeSelf && g.MenuSett.enabled);
		Assert.True (g.bckgCompraPj.activeSelf && g.txCompraPj.enabled && g.bckgAvisoSet.activeSelf && g.txRestoSet.enabled);
		Ordena ("tap Gestor ActAvisoPj false", "tap Gestor Muerto");
		Assert.True (!g.bckgCompraPj.activeSelf && !g.txCompraPj.enabled && g.MenuDead.activeSelf);
		// aMain reloads the scene.
		Ordena ("tap Gestor aMain");
		Assert.NotSame (g, Gestor);
	}

	[Fact]
	public void T09_Idioma ()
	{
		Arranca ();
		GestorCosas g = Gestor;
		// Choosing a language saves it and reloads the scene.
		Ordena ("tap Gestor CmbLg es");
		Assert.Equal ("es", PlayerPrefs.GetString ("Language"));
		Assert.NotSame (g, Gestor);
	}

	[Fact]
	public void T10_Sesion ()
	{
		Arranca ();
		// Already signed in after startup, so the first OnSignIn signs out, shows LogOut and sets
		// Conectado to 1.
		Assert.True (GameManager.Instance.Authenticated);
		Ordena ("tap Datos OnSignIn");
		Assert.Equal ("LogOut", Objeto ("logintx").GetComponent<UnityEngine.UI.Text> ().text);
		Assert.Equal (1, Pref ("Conectado"));
		Assert.False (GameManager.Instance.Authenticated);
		// dos toques en el mismo frame: el segundo llega mientras se conecta
		Objeto ("Datos").GetComponent<GestorDatos> ().OnSignIn ();
		Objeto ("Datos").GetComponent<GestorDatos> ().OnSignIn ();
		Assert.Equal ("Connecting", Objeto ("logintx").GetComponent<UnityEngine.UI.Text> ().text);
		Assert.Equal (1, Pref ("Conectado"));
		Ordena ("wait 0.1");
		Assert.True (GameManager.Instance.Authenticated);
	}

	[Fact]
	public void T11_PantallasLogrosMarcador ()
	{
		Arranca ();
		// OnAchievements while signed out signs back in, setting Conectado to 0, and logs the
		// list.
		Ordena ("tap Datos OnSignIn", "tap Datos OnAchievements");
		Assert.Contains ("Achievements:", log.ToString ());
		Assert.True (GameManager.Instance.Authenticated);
		Assert.Equal (0, Pref ("Conectado"));
		Ordena ("tap Datos OnHighScores");
		Assert.Contains ("Leaderboard:", log.ToString ());
	}

	[Fact]
	public void T12_Logros ()
	{
		Arranca ();
		// While signed in, CheckLogro 0 unlocks Vegeta locally and reports achievement 0 at 100
		// percent.
		Ordena ("tap Datos CheckLogro 0");
		Assert.Equal (1, Pref ("Vegeta"));
		Assert.Equal (100.0, Social.achievements["YOUR_ACHIEVEMENT_ID_0"]);
	}

	[Fact]
	public void T13_Carrusel ()
	{
		PlayerPrefs.SetInt ("Piedras", 4);
		// An owned StarsPack hides its carousel item.
		PlayerPrefs.SetInt ("StarsPack", 1);
		Arranca ();
		Tienda (8);
		Assert.False (Swipe.oStarsPack.activeSelf);
		// Item 8 shows Finn, the gem count and the Comp cost sprite.
		Assert.Equal ("Finn", Swipe.Name.text);
		Assert.Equal ("4", Swipe.MonedaS.text);
		Assert.Equal (Swipe.Comp, Swipe.Coste.sprite);
		// A drag of -150 moves one item, to Poe Daemon.
		Ordena ("drag -150", "wait 1");
		Assert.Equal ("Poe Daemon", Swipe.Name.text);
		Tienda (11);
		// Item 11 shows Nada and item 13 shows Speci. The centered item 13 sits at x 0, raised to
		// y 1.
		Assert.Equal (Swipe.Nada, Swipe.Coste.sprite);
		Tienda (13);
		Assert.Equal (Swipe.Speci, Swipe.Coste.sprite);
		Assert.Equal (0f, Swipe.obj[13].position.x);
		Assert.Equal (1f, Swipe.obj[13].position.y);
		Tienda (15);
		// On item 15 the cost image is hidden.
		Assert.False (Swipe.Coste.enabled);
	}

	[Fact]
	public void T14_Elige ()
	{
		Arranca ();
		Tienda (11);
		GestorCosas g = Gestor;
		// Elige on the default hero 11 selects it, clears Randomiza and reloads the scene.
		Ordena ("tap GesSwipePJ Elige");
		Assert.NotSame (g, Gestor);
		Assert.Equal (new[] { 11, 0 }, new[] { Pref ("PlayerActual"), Pref ("Randomiza") });
	}

	[Fact]
	public void T15_SiCompra ()
	{
		PlayerPrefs.SetInt ("Piedras", 12);
		Arranca ();
		Tienda (4);
		Ordena ("tap GesSwipePJ SiCompra", "wait 0.1");
		// 12 gems minus Jedi's cost of 10 leaves 2, and Jedi is unlocked, selected and respawned
		// as the hero.
		Assert.Equal (new[] { 2, 1, 4 }, new[] { Pref ("Piedras"), Pref ("Jedi"), Pref ("PlayerActual") });
		Assert.Equal ("Jedi(Clone)", GestorCosas.miBoss.name);
	}

	[Fact]
	public void T16_Tienda ()
	{
		Arranca ();
		// The store registers 15 products with the placeholder key.
		Assert.Contains ("UnityPurchasing: 15 products, key 'PLACEHOLDER_GOOGLE_PLAY_KEY'", log.ToString ());
		Tienda (8);
		// Without payment, buying finn fails: the message and notice show, the failure is logged
		// and Finn stays locked.
		Ordena ("tap GesSwipePJ Elige");
		Assert.Equal ("Purchasing hero finn", Gestor.txCompraPj.text);
		Assert.True (Gestor.bckgCompraPj.activeSelf);
		Assert.Contains ("OnPurchaseFailed: FAIL. Product: 'finn'", log.ToString ());
		Assert.Equal (0, Pref ("Finn"));
		Ordena ("wait 2");
		// The notice is hidden within 2 s.
		Assert.False (Gestor.bckgCompraPj.activeSelf);
		UnityPurchasing.PagaLaSiguiente ();
		Ordena ("tap GesSwipePJ Elige");
		// Once paid, Finn is unlocked and selected, and one purchase is counted.
		Assert.Equal (new[] { 1, 8, 1 }, new[] { Pref ("Finn"), Pref ("PlayerActual"), Pref ("Comprados") });
	}

	[Fact]
	public void T17_Restaura ()
	{
		Arranca ();
		Tienda (8);
		// Restoring is not supported here, so the notice shows the failure.
		Ordena ("tap GesSwipePJ Restorating");
		Assert.True (Gestor.bckgAvisoSet.activeSelf && Gestor.txRestoSet.enabled);
		Assert.StartsWith ("RestorePurchases FAIL. Not supported on this platform.", Gestor.txRestoSet.text);
		Ordena ("tap GesSwipePJ Elige", "wait 2");
		// The notice is hidden within 2 s.
		Assert.False (Gestor.bckgAvisoSet.activeSelf);
	}

	[Fact]
	public void T18_Decorado ()
	{
		Arranca ();
		Assert.Equal ("EsceMario", PlayerPrefs.GetString ("Fondo"));
		// Five EsceMario clones are active at y 10.3.
		Assert.Equal (5, Motor.objetos.Count (o => o.activeSelf && o.name == "EsceMario(Clone)" && o.transform.position.y == 10.3f));
		GameObject replica = Objeto ("ReplicaFondo");
		float z = replica.transform.position.z;
		Ordena ("wait 1");
		// ReplicaFondo moves 100.6 per 0.5 s, which is 201.2 in 1 s, and it keeps that rate after
		// being turned off and on.
		Assert.Equal (z + 2 * 100.6f, replica.transform.position.z, 2);
		Assert.Contains (Motor.objetos, o => o.activeSelf && o.name == "EsceMario(Clone)" && o.transform.position.x == -307);
		// desactivado y activado otra vez, sigue a un piso cada 0.5 s
		replica.SetActive (false);
		replica.SetActive (true);
		z = replica.transform.position.z;
		Ordena ("wait 1");
		Assert.Equal (z + 2 * 100.6f, replica.transform.position.z, 2);
	}

	[Fact]
	public void T19_Invocadores ()
	{
		Arranca ();
		// The spawner's zombie sits at x 5. Key C adds a zombie and a missile at x -5.
		Assert.Contains (Motor.objetos, o => o.activeSelf && o.name == "Zombi(Clone)" && o.transform.position.x == 5);
		Ordena ("key C");
		Assert.Contains (Motor.objetos, o => o.activeSelf && o.name == "Zombi(Clone)" && o.transform.position.x == -5);
		Assert.Contains (Motor.objetos, o => o.activeSelf && o.name == "Misil(Clone)" && o.transform.position.x == -5);
	}

	[Fact]
	public void T20_TiendaTrasRecargar ()
	{
		Arranca ();
		// After a reload through aMain, the purchase message and the restore notice still appear.
		Ordena ("tap Gestor aMain", "wait 1");
		Tienda (8);
		Ordena ("tap GesSwipePJ Elige");
		Assert.Equal ("Purchasing hero finn", Gestor.txCompraPj.text);
		Assert.True (Gestor.bckgCompraPj.activeSelf);
		Ordena ("tap GesSwipePJ Restorating");
		Assert.True (Gestor.bckgAvisoSet.activeSelf);
	}
}

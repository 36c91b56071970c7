/*
 * Tests the branches and failures the jobs rely on: startup from saved prefs, the random hero
 * draw, ad retries, achievements without a session, shop edge cases, the backdrop for each hero,
 * pool reuse and carousel limits. Prefs that startup must read are set before Arranca. The game is
 * then driven with Ordena, and prefs, statics and scene objects are checked.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

// Las reglas, ramas y errores en que se apoyan los trabajos
public class Reglas : Juego
{
	[Fact]
	public void Arranque_LaSegundaVezLeeLoGuardado ()
	{
		PlayerPrefs.SetInt ("GuardaPrimer", 1);
		PlayerPrefs.SetInt ("Partidas", 4);
		PlayerPrefs.SetInt ("PlayerActual", 3);
		Arranca ();
		// With GuardaPrimer already set, startup uses the saved hero 3 and does not write the
		// first-run unlocks.
		Assert.Equal ("Hann Solo(Clone)", GestorCosas.miBoss.name);
		Assert.Equal (0, Pref ("Dogi") + Pref ("Hann Solo"));
		Ordena ("tap Gestor NoUpdate");
		// Starting a game raises the saved count from 4 to 5.
		Assert.Equal (5, Pref ("Partidas"));
	}

	[Fact]
	public void Arranque_MenuUnFrameTrasLos08s ()
	{
		Motor.Carga ("Load");
		// At 0.84 s the menu is still off, and it comes on in the next frame.
		Motor.Corre (0.84f);
		Assert.False (Gestor.MenuPlay.enabled);
		Motor.Frame ();
		Assert.True (Gestor.MenuPlay.enabled);
	}

	[Theory]
	[InlineData ("Jedi", "Jedi(Clone)")]
	[InlineData (null, "Dogi(Clone)")]
	public void Sorteo_SoloEntreDesbloqueados (string desbloqueado, string heroe)
	{
		PlayerPrefs.SetInt ("GuardaPrimer", 1);
		PlayerPrefs.SetInt ("Randomiza", 1);
		// In the null case no hero is unlocked, and the draw lands on Dogi.
		if (desbloqueado != null) PlayerPrefs.SetInt (desbloqueado, 1);
		Arranca ();
		Assert.Equal (heroe, GestorCosas.miBoss.name);
	}

	[Fact]
	public void Anuncios_SinVideoLoIntentaEnLaSiguienteCarga ()
	{
		GestorCosas.contadorAds = 1;
		Advertisement.listo = false;
		Arranca ();
		// The counter drops from 1 to 0 on the first load. With no video ready, the next load
		// takes it to -1 instead of resetting it.
		Assert.Equal (0, GestorCosas.contadorAds);
		Ordena ("tap Gestor aMain", "wait 0.1");
		Assert.Equal (-1, GestorCosas.contadorAds);
		Advertisement.listo = true;
		Ordena ("tap Gestor aMain", "wait 0.1");
		// Once a video is ready, it plays and the counter goes back to 5, and the placeholder line
		// is logged exactly once.
		Assert.Equal (5, GestorCosas.contadorAds);
		Assert.Single (log.ToString ().Split ('\n'), l => l.Contains ("placeholder video played"));
	}

	[Fact]
	public void Logros_SinSesionSoloLocal_FueraDeRangoNada ()
	{
		Arranca ();
		// After the toggle, OnSignIn leaves the session signed out, so CheckLogro 6 only sets the
		// local pref and reports nothing to Social.
		Ordena ("tap Datos OnSignIn", "tap Datos CheckLogro 6");
		Assert.Equal (1, Pref ("BobaFett"));
		Assert.Empty (Social.achievements);
		// Snapshot of all prefs, to show that CheckLogro 7 changes none of them.
		string prefs = Motor.Prefs ();
		Ordena ("tap Datos CheckLogro 7");
		Assert.Equal (prefs, Motor.Prefs ());
	}

	[Fact]
	public void Elige_RandomYDesconocido ()
	{
		Arranca ();
		Tienda (13);
		GestorCosas g = Gestor;
		// Elige on item 13 neither reloads the scene nor opens the purchase notice.
		Ordena ("tap GesSwipePJ Elige");
		Assert.Same (g, Gestor);
		Assert.False (g.bckgCompraPj.activeSelf);
		Tienda (12);
		// Elige on item 12 turns on Randomiza and reloads the scene, which gives a new Gestor.
		Ordena ("tap GesSwipePJ Elige", "wait 0.1");
		Assert.Equal (1, Pref ("Randomiza"));
		Assert.NotSame (g, Gestor);
	}

	[Fact]
	public void SiCompra_ConMenosDe10GemasNada ()
	{
		PlayerPrefs.SetInt ("Piedras", 9);
		Arranca ();
		Tienda (4);
		Ordena ("tap GesSwipePJ SiCompra", "wait 0.1");
		// With 9 gems against a cost of 10, the gems stay, Jedi stays locked and the hero stays
		// the default 11.
		Assert.Equal (new[] { 9, 0, 11 }, new[] { Pref ("Piedras"), Pref ("Jedi"), Pref ("PlayerActual") });
		Assert.True (Objeto ("GesSwipePJ"));
	}

	[Theory]
	[InlineData (14, "MinePack", new[] { "Creepers", "EnderMen", "Esteve" })]
	[InlineData (15, "StarsPack", new[] { "Hann Solo", "Jedi", "TRooper", "B2D2", "Cap trooper", "Finn", "Poe Daemon", "Ren" })]
	public void Compra_Paquetes (int item, string pack, string[] heroes)
	{
		PlayerPrefs.SetInt ("Comprados", 2);
		Arranca ();
		Tienda (item);
		// Makes the next purchase succeed.
		UnityPurchasing.PagaLaSiguiente ();
		Ordena ("tap GesSwipePJ Elige");
		Assert.All (heroes, h => Assert.Equal (1, Pref (h)));
		// Comprados goes from 2 to 3, and the bought pack is then hidden in the carousel.
		Assert.Equal (new[] { 1, 3 }, new[] { Pref (pack), Pref ("Comprados") });
		Assert.False (Swipe.obj[item].gameObject.activeSelf);
	}

	[Fact]
	public void Compra_Gemas ()
	{
		Arranca ();
		Tienda (5);
		UnityPurchasing.PagaLaSiguiente ();
		Ordena ("tap GesSwipePJ MasGemas");
		// MasGemas on item 5 goes through the product shown, and on success it unlocks TRooper and
		// counts one purchase.
		Assert.Equal ("Purchasing hero 50kGemas", Gestor.txCompraPj.text);
		Assert.Equal (new[] { 1, 1 }, new[] { Pref ("TRooper"), Pref ("Comprados") });
	}

	[Fact]
	public void Compra_SinIniciarYProductoDesconocido ()
	{
		Arranca ();
		// An unknown product id fails with a message even while the store is set up.
		Ordena ("tap Compras BuyNonConsumable nada");
		Assert.Equal ("Purchasing FAIL!!", Gestor.txCompraPj.text);
		Assert.Contains ("BuyProductID: FAIL. Not purchasing product", log.ToString ());
		// With the controller cleared, buying and restoring both report not initialized.
		SinTienda ();
		Tienda (8);
		Ordena ("tap GesSwipePJ Elige");
		Assert.Contains ("BuyProductID FAIL. Not initialized.", log.ToString ());
		Ordena ("tap GesSwipePJ Restorating");
		Assert.Equal ("Purchasing FAIL!!", Gestor.txRestoSet.text);
	}

	[Fact]
	public void Tienda_RestaurandoBorraLasPrefs ()
	{
		Motor.Carga ("Load");
		Motor.Frame ();
		// With restaurando set, the next frame clears the prefs, so GuardaPrimer reads 0 again.
		Purchaser.Instance.restaurando = true;
		Motor.Frame ();
		Assert.Equal (0, Pref ("GuardaPrimer"));
	}

	[Theory]
	[InlineData (0, "EsceMine", "EsceMine")]
	[InlineData (5, "EsceIron", "EsceIron")]
	[InlineData (12, "EsceJakku", "EsceStar")]
	[InlineData (99, "EsceStar", "EsceStar")]
	public void Decorado_SegunElHeroe (int heroe, string suelo, string fondo)
	{
		Arranca ();
		// Changing the hero after startup and then turning Suelo off and on makes it pick the
		// floor again and write Fondo. Turning ReplicaFondo back on picks the backdrop. Hero 12
		// gets floor EsceJakku and backdrop EsceStar, and 99 gets EsceStar for both.
		PlayerPrefs.SetInt ("PlayerActual", heroe);
		GameObject replica = Objeto ("ReplicaFondo"), suelos = Objeto ("Suelo");
		replica.SetActive (false);
		suelos.SetActive (false);
		suelos.SetActive (true);
		Assert.Equal (suelo, PlayerPrefs.GetString ("Fondo"));
		Assert.Contains (Motor.objetos, o => o.activeSelf && o.name == suelo + "(Clone)" && o.transform.position.z == 343.1f);
		replica.SetActive (true);
		Assert.Equal (fondo, PlayerPrefs.GetString ("Fondo"));
		Ordena ("wait 0.2");
		// The backdrop clone shows up within 0.2 s, at x -307.
		Assert.Contains (Motor.objetos, o => o.activeSelf && o.name == fondo + "(Clone)" && o.transform.position.x == -307);
	}

	[Fact]
	public void Pools_ReutilizanElMasAntiguoYSeReciclan ()
	{
		Arranca ();
		// The pool holds 10 gems, so the eleventh spawn reuses the oldest one, items[0], and moves
		// it to z 10.
		GameObject[] items = Enumerable.Range (0, 11).Select (i => PoolManager.Spawn ("Gema", new Vector3 (50, 0, i), Quaternion.identity)).ToArray ();
		Assert.Equal (10, Motor.objetos.Count (o => o.name == "Gema(Clone)"));
		Assert.Same (items[0], items[10]);
		Assert.Equal (10f, items[0].transform.position.z);
		PoolManager.ReciclePool ("Gema");
		Assert.DoesNotContain (Motor.objetos, o => o.activeSelf && o.name == "Gema(Clone)");
		// After a recycle, the next spawn returns items[1], now the oldest, since items[0] was
		// reused last.
		Assert.Same (items[1], PoolManager.Spawn ("Gema"));
	}

	[Fact]
	public void Carrusel_NoPasaDelUltimo ()
	{
		Arranca ();
		// A very long drag stops at the last item, StarsPack.
		Ordena ("tap Gestor ComprasPJ", "wait 0.1", "drag -5000", "wait 0.1");
		Assert.Equal ("StarsPack", Swipe.Name.text);
	}

	[Fact]
	public void Carrusel_PosicionesConCincoItems ()
	{
		Arranca ();
		Gestor.EligePj.SetActive (true);
		// With only five items, the carousel settles on index 2, and item 3 sits near x 28.75,
		// raised to y 0.5.
		Swipe.obj = Swipe.obj.Take (5).ToArray ();
		Ordena ("wait 0.1");
		Assert.Equal (2f, Swipe.swipeCtrl.smoothValue);
		Assert.Equal (28.75f, Swipe.obj[3].position.x, 3);
		Assert.Equal (0.5f, Swipe.obj[3].position.y);
	}
}

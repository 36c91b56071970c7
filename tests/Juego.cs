/*
 * Base class for the game tests. The constructor resets Motor, nulls the purchasing store
 * controller, sets the ad counter to 15 and the score to 0, sends console output to log and
 * registers the scenes. Dispose restores the console, prints the log when Motor counted errors,
 * and fails the test unless that count is zero. The assembly attribute turns off parallel runs,
 * since the tests share static state, PlayerPrefs and Console. The helpers load the Load scene,
 * replay command lines, find objects and read int prefs.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// El juego como lo arranca README, sobre el motor de pruebas con las prefs vacias
public abstract class Juego : IDisposable
{
	protected readonly StringWriter log = new StringWriter ();
	/// <summary>
	/// Console.Out before the constructor redirects it, so Dispose can put it back.
	/// </summary>
	readonly TextWriter consola = Console.Out;

	protected Juego ()
	{
		Motor.Reinicia ();
		SinTienda ();
		GestorCosas.contadorAds = 15;
		MasterCore.misPtos = 0;
		Console.SetOut (log);
		Escenas.Registra ();
	}

	public void Dispose ()
	{
		Console.SetOut (consola);
		if (Motor.errores > 0) Console.WriteLine (log);
		Assert.Equal (0, Motor.errores);
	}

	protected static void Arranca ()
	{
		Motor.Carga ("Load");
		Motor.Corre (1f);
	}

	protected static void Ordena (params string[] lineas)
	{
		foreach (string l in lineas) Program.Ordena (l);
	}

	/// <summary>
	/// Sets the private static m_StoreController of Purchaser to null, so purchases see the store
	/// as not initialized until it is set again.
	/// </summary>
	protected static void SinTienda () { typeof (Purchaser).GetField ("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, null); }
	protected static GameObject Objeto (string nombre) { return GameObject.Find (nombre); }
	protected static GestorCosas Gestor { get { return Objeto ("Gestor").GetComponent<GestorCosas> (); } }
	protected static SwipeCS3D Swipe { get { return Objeto ("GesSwipePJ").GetComponent<SwipeCS3D> (); } }
	protected static int Pref (string clave) { return PlayerPrefs.GetInt (clave); }

	// Abre la tienda y arrastra el carrusel hasta el heroe i
	protected static void Tienda (int i)
	{
		Ordena ("tap Gestor ComprasPJ", "wait 0.1");
		// d is how many carousel items to move from the current value.
		int d = i - Swipe.swipeCtrl.currentValue;
		// Each item is 144 drag units plus 10 more in the same direction, and the sign is flipped:
		// from 11 to 13, d = 2 gives "drag -298"; from 11 to 8, d = -3 gives "drag 442".
		Ordena ("drag " + -(d * 144 + 10 * Math.Sign (d)), "wait 1");
	}

	protected static GameObject Delante (string pool, float z)
	{
		// Puts a pool object z units in front of the current hero, at its x and y.
		return PoolManager.Spawn (pool, GestorCosas.miBoss.position + Vector3.forward * z, Quaternion.identity);
	}
}

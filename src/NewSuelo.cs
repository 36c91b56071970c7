/*
 * Picks one of six background prefabs from the saved player index, stores its name under the
 * "Fondo" preference and spawns five copies of it along a fixed diagonal line. Awake passes each
 * of the six names to PoolManager.ReciclePool. OnEnable, which Unity runs after Awake, then reads
 * "PlayerActual" and hands it to CambiScen. The stored "Fondo" text is the same as the pool name,
 * so ReplicaFondo can read it with PlayerPrefs.GetString and spawn more tiles of that background
 * by name.
 */
using UnityEngine;

public class NewSuelo : MonoBehaviour {
	/// <summary>
	/// Prefabs handed to PoolManager.Spawn, one per background; each field's name equals the
	/// literal string that is written to "Fondo" and passed to ReciclePool when that prefab is
	/// chosen.
	/// </summary>
	public GameObject EsceIron;
	public GameObject EsceBatm;
	public GameObject EsceMario;
	public GameObject EsceMine;
	public GameObject EsceStar;
	public GameObject EsceJakku;
	/// <summary>
	/// Last value read from "PlayerActual"; its only use is to pick the case in CambiScen.
	/// </summary>
	private int PlayerNow;

	/// <summary>
	/// Five spawn points on one line at height 10.3, each step adding about 18.3 on x and about
	/// 100.6 on z; for example, pos1 to pos2 is 32.2 - 13.9 = 18.3 and 41.7 - (-58.95) = 100.65.
	/// </summary>
	private Vector3 pos1 = new Vector3(13.9f,10.3f,-58.95371f);
	private Vector3 pos2 = new Vector3(32.2f,10.3f,41.7f);
	private Vector3 pos3 = new Vector3(50.40f,10.3f,141.9f);
	private Vector3 pos4 = new Vector3(68.64f,10.3f,242.501f);
	private Vector3 pos5 = new Vector3(86.95f,10.3f,343.1f);

	/// <summary>
	/// Runs once, before the first OnEnable, so all six pool names have been through ReciclePool
	/// before CambiScen spawns from any of them.
	/// </summary>
	void Awake () {
		PoolManager.ReciclePool ("EsceIron");
		PoolManager.ReciclePool ("EsceBatm");
		PoolManager.ReciclePool ("EsceMario");
		PoolManager.ReciclePool ("EsceMine");
		PoolManager.ReciclePool ("EsceStar");
		PoolManager.ReciclePool ("EsceJakku");
	}

	/// <summary>
	/// Runs on every enable, not just the first, so enabling the object again rereads the index and
	/// spawns another five tiles.
	/// </summary>
	void OnEnable () {
		// PlayerPrefs.GetInt returns 0 when the key has never been set, so a fresh install takes
		// case 0 and gets the Mine background.
		PlayerNow = PlayerPrefs.GetInt ("PlayerActual");
		CambiScen (PlayerNow);

	}

	/// <summary>
	/// Maps a player index to a background and always writes the name to "Fondo" before spawning.
	/// Indices 0-2 and 29 give Mine; 3, 4, 11, 26 and 27 give Mario; 5-7 give Iron; 8-10, 25 and 28
	/// give Batm. Indices 12, 14, 17, 19-21 and 24 give Jakku, and 13 plus every other value give
	/// Star.
	/// </summary>
	private void CambiScen(int Escen){

		// Indices 15, 16, 18, 22 and 23, anything from 30 up, and any negative value have no case
		// of their own and fall through to default.
		switch (Escen) {
		// Cases 0, 1 and 2 have identical bodies, so a change to the Mine branch must be repeated
		// in each of them and in case 29.
		case 0:	//Gear0
			//se muestra fondo Mine
			PlayerPrefs.SetString ("Fondo", "EsceMine");
			//Spawn
			PoolManager.Spawn (EsceMine, pos1, Quaternion.identity);
			// The other four copies follow at pos2 to pos5 with no rotation; every case uses these
			// same five points and differs only in the prefab and the stored name.
			PoolManager.Spawn (EsceMine, pos2, Quaternion.identity);
			PoolManager.Spawn (EsceMine, pos3, Quaternion.identity);
			PoolManager.Spawn (EsceMine, pos4, Quaternion.identity);
			PoolManager.Spawn (EsceMine, pos5, Quaternion.identity);
			break;
		case 1: //Gear0	
			//se muestra fondo Mine
			PlayerPrefs.SetString ("Fondo", "EsceMine");
			//Spawn
			PoolManager.Spawn (EsceMine, pos1, Quaternion.identity);
			PoolManager.Spawn (EsceMine, pos2, Quaternion.identity);
			PoolManager.Spawn (EsceMine, pos3, Quaternion.identity);
			PoolManager.Spawn (EsceMine, pos4, Quaternion.identity);
			PoolManager.Spawn (EsceMine, pos5, Quaternion.identity);
			break;
		case 2: //Gear0
			//se muestra fondo Mine
			PlayerPrefs.SetString ("Fondo", "EsceMine");
			//Spawn
			PoolManager.Spawn (EsceMine, pos1, Quaternion.identity);
			PoolManager.Spawn (EsceMine, pos2, Quaternion.identity);
			PoolManager.Spawn (EsceMine, pos3, Quaternion.identity);
			PoolManager.Spawn (EsceMine, pos4, Quaternion.identity);
			PoolManager.Spawn (EsceMine, pos5, Quaternion.identity);
			break;
		// Cases 3 and 4, and later 11, 26 and 27, all choose Mario with identical bodies.
		case 3:	//Gear1
			//se muestra bloque mario
			PlayerPrefs.SetString ("Fondo", "EsceMario");
			//Spawn
			PoolManager.Spawn (EsceMario, pos1, Quaternion.identity);
			PoolManager.Spawn (EsceMario, pos2, Quaternion.identity);
			PoolManager.Spawn (EsceMario, pos3, Quaternion.identity);
			PoolManager.Spawn (EsceMario, pos4, Quaternion.identity);
			PoolManager.Spawn (EsceMario, pos5, Quaternion.identity);
			break;
		case 4: //Gear1
			//se muestra bloque mario
			PlayerPrefs.SetString ("Fondo", "EsceMario");
			//Spawn
			PoolManager.Spawn (EsceMario, pos1, Quaternion.identity);
			PoolManager.Spawn (EsceMario, pos2, Quaternion.identity);
			PoolManager.Spawn (EsceMario, pos3, Quaternion.identity);
			PoolManager.Spawn (EsceMario, pos4, Quaternion.identity);
			PoolManager.Spawn (EsceMario, pos5, Quaternion.identity);
			break;
		// Cases 5, 6 and 7 are the only indices that select Iron.
		case 5: //Gear2
			//se muestra fondo iron
			PlayerPrefs.SetString ("Fondo", "EsceIron");
			//Spawn
			PoolManager.Spawn (EsceIron, pos1, Quaternion.identity);
			PoolManager.Spawn (EsceIron, pos2, Quaternion.identity);
			PoolManager.Spawn (EsceIron, pos3, Quaternion.identity);
			PoolManager.Spawn (EsceIron, pos4, Quaternion.identity);
			PoolManager.Spawn (EsceIron, pos5, Quaternion.identity);
			break;
		case 6: //Gear2
			//se muestra fondo iron
			PlayerPrefs.SetString ("Fondo", "EsceIron");
			//Spawn
			PoolManager.Spawn (EsceIron, pos1, Quaternion.identity);
			PoolManager.Spawn (EsceIron, pos2, Quaternion.identity);
			PoolManager.Spawn (EsceIron, pos3, Quaternion.identity);
			PoolManager.Spawn (EsceIron, pos4, Quaternion.identity);
			PoolManager.Spawn (EsceIron, pos5, Quaternion.identity);
			break;
		case 7: //Gear2
			//se muestra fondo iron
			PlayerPrefs.SetString ("Fondo", "EsceIron");
			//Spawn
			PoolManager.Spawn (EsceIron, pos1, Quaternion.identity);
			PoolManager.Spawn (EsceIron, pos2, Quaternion.identity);
			PoolManager.Spawn (EsceIron, pos3, Quaternion.identity);
			PoolManager.Spawn (EsceIron, pos4, Quaternion.identity);
			PoolManager.Spawn (EsceIron, pos5, Quaternion.identity);
			break;
		// Batm is chosen by 8, 9 and 10 here, and again by 25 and 28 further down.
		case 8:	//Gear3
			//se muestra fondo batman
			PlayerPrefs.SetString ("Fondo", "EsceBatm");
			//Spawn
			PoolManager.Spawn (EsceBatm, pos1, Quaternion.identity);
			PoolManager.Spawn (EsceBatm, pos2, Quaternion.identity);
			PoolManager.Spawn (EsceBatm, pos3, Quaternion.identity);
			PoolManager.Spawn (EsceBatm, pos4, Quaternion.identity);
			PoolManager.Spawn (EsceBatm, pos5, Quaternion.identity);
			break;
		case 9: //Gear3
			//se muestra fondo batman
			PlayerPrefs.SetString ("Fondo", "EsceBatm");
			//Spawn
			PoolManager.Spawn (EsceBatm, pos1, Quaternion.identity);
			PoolManager.Spawn (EsceBatm, pos2, Quaternion.identity);
			PoolManager.Spawn (EsceBatm, pos3, Quaternion.identity);
			PoolManager.Spawn (EsceBatm, pos4, Quaternion.identity);
			PoolManager.Spawn (EsceBatm, pos5, Quaternion.identity);
			break;
		case 10: //Gear3
			//se muestra fondo batman
			PlayerPrefs.SetString ("Fondo", "EsceBatm");
			//Spawn
			PoolManager.Spawn (EsceBatm, pos1, Quaternion.identity);
			PoolManager.Spawn (EsceBatm, pos2, Quaternion.identity);
			PoolManager.Spawn (EsceBatm, pos3, Quaternion.identity);
			PoolManager.Spawn (EsceBatm, pos4, Quaternion.identity);
			PoolManager.Spawn (EsceBatm, pos5, Quaternion.identity);
			break;
		// Index 11 sits between the Batm and Jakku runs but selects Mario, matching cases 3, 4, 26
		// and 27.
		case 11: //Gear4
			//se muestra bloque mario
			PlayerPrefs.SetString ("Fondo", "EsceMario");
			//Spawn
			PoolManager.Spawn (EsceMario, pos1, Quaternion.identity);
			PoolManager.Spawn (EsceMario, pos2, Quaternion.identity);
			PoolManager.Spawn (EsceMario, pos3, Quaternion.identity);
			PoolManager.Spawn (EsceMario, pos4, Quaternion.identity);
			PoolManager.Spawn (EsceMario, pos5, Quaternion.identity);
			break;
		// Jakku covers 12, 14, 17, 19, 20, 21 and 24; the gaps at 15, 16, 18, 22 and 23 drop to
		// default and get Star instead.
		case 12: //Gear5
			//se muestra fondo Jakku
			PlayerPrefs.SetString ("Fondo", "EsceJakku");
			//Spawn
			PoolManager.Spawn (EsceJakku, pos1, Quaternion.identity);
			PoolManager.Spawn (EsceJakku, pos2, Quaternion.identity);
			PoolManager.Spawn (EsceJakku, pos3, Quaternion.identity);
			PoolManager.Spawn (EsceJakku, pos4, Quaternion.identity);
			PoolManager.Spawn (EsceJakku, pos5, Quaternion.identity);
			break;
		// This is the only explicit Star case. Its body is the same as default, so index 13 would
		// give the same result without it.
		case 13: //Todos Star
			//se muestra fondo Star
			PlayerPrefs.SetString ("Fondo", "EsceStar");
			//Spawn
			PoolManager.Spawn (EsceStar, pos1, Quaternion.identity);
			PoolManager.Spawn (EsceStar, pos2, Quaternion.identity);
			PoolManager.Spawn (EsceStar, pos3, Quaternion.identity);
			PoolManager.Spawn (EsceStar, pos4, Quaternion.identity);
			PoolManager.Spawn (EsceStar, pos5, Quaternion.identity);
			break;
		// Index 14 goes back to Jakku right after the Star case at 13.
		case 14: //Gear5
			//se muestra fondo Jakku
			PlayerPrefs.SetString ("Fondo", "EsceJakku");
			//Spawn
			PoolManager.Spawn (EsceJakku, pos1, Quaternion.identity);
			PoolManager.Spawn (EsceJakku, pos2, Quaternion.identity);
			PoolManager.Spawn (EsceJakku, pos3, Quaternion.identity);
			PoolManager.Spawn (EsceJakku, pos4, Quaternion.identity);
			PoolManager.Spawn (EsceJakku, pos5, Quaternion.identity);
			break;
		case 17: //Gear5
			//se muestra fondo Jakku
			PlayerPrefs.SetString ("Fondo", "EsceJakku");
			//Spawn
			PoolManager.Spawn (EsceJakku, pos1, Quaternion.identity);
			PoolManager.Spawn (EsceJakku, pos2, Quaternion.identity);
			PoolManager.Spawn (EsceJakku, pos3, Quaternion.identity);
			PoolManager.Spawn (EsceJakku, pos4, Quaternion.identity);
			PoolManager.Spawn (EsceJakku, pos5, Quaternion.identity);
			break;
		case 19: //Gear5
			//se muestra fondo Jakku
			PlayerPrefs.SetString ("Fondo", "EsceJakku");
			//Spawn
			PoolManager.Spawn (EsceJakku, pos1, Quaternion.identity);
			PoolManager.Spawn (EsceJakku, pos2, Quaternion.identity);
			PoolManager.Spawn (EsceJakku, pos3, Quaternion.identity);
			PoolManager.Spawn (EsceJakku, pos4, Quaternion.identity);
			PoolManager.Spawn (EsceJakku, pos5, Quaternion.identity);
			break;
		// Indices 20 and 21 are consecutive Jakku cases, while 22 and 23 between here and 24 fall
		// to default.
		case 20: //Gear5
			//se muestra fondo Jakku
			PlayerPrefs.SetString ("Fondo", "EsceJakku");
			//Spawn
			PoolManager.Spawn (EsceJakku, pos1, Quaternion.identity);
			PoolManager.Spawn (EsceJakku, pos2, Quaternion.identity);
			PoolManager.Spawn (EsceJakku, pos3, Quaternion.identity);
			PoolManager.Spawn (EsceJakku, pos4, Quaternion.identity);
			PoolManager.Spawn (EsceJakku, pos5, Quaternion.identity);
			break;
		case 21: //Gear5
			//se muestra fondo Jakku
			PlayerPrefs.SetString ("Fondo", "EsceJakku");
			//Spawn
			PoolManager.Spawn (EsceJakku, pos1, Quaternion.identity);
			PoolManager.Spawn (EsceJakku, pos2, Quaternion.identity);
			PoolManager.Spawn (EsceJakku, pos3, Quaternion.identity);
			PoolManager.Spawn (EsceJakku, pos4, Quaternion.identity);
			PoolManager.Spawn (EsceJakku, pos5, Quaternion.identity);
			break;
		case 24: //Gear5
			//se muestra fondo Jakku
			PlayerPrefs.SetString ("Fondo", "EsceJakku");
			//Spawn
			PoolManager.Spawn (EsceJakku, pos1, Quaternion.identity);
			PoolManager.Spawn (EsceJakku, pos2, Quaternion.identity);
			PoolManager.Spawn (EsceJakku, pos3, Quaternion.identity);
			PoolManager.Spawn (EsceJakku, pos4, Quaternion.identity);
			PoolManager.Spawn (EsceJakku, pos5, Quaternion.identity);
			break;
		// This is the second Batm run: 25 here and 28 below, with 26 and 27 between them choosing
		// Mario.
		case 25: //Gear3
			//se muestra fondo batman
			PlayerPrefs.SetString ("Fondo", "EsceBatm");
			//Spawn
			PoolManager.Spawn (EsceBatm, pos1, Quaternion.identity);
			PoolManager.Spawn (EsceBatm, pos2, Quaternion.identity);
			PoolManager.Spawn (EsceBatm, pos3, Quaternion.identity);
			PoolManager.Spawn (EsceBatm, pos4, Quaternion.identity);
			PoolManager.Spawn (EsceBatm, pos5, Quaternion.identity);
			break;
		case 26: //Gear4
			//se muestra bloque mario
			PlayerPrefs.SetString ("Fondo", "EsceMario");
			//Spawn
			PoolManager.Spawn (EsceMario, pos1, Quaternion.identity);
			PoolManager.Spawn (EsceMario, pos2, Quaternion.identity);
			PoolManager.Spawn (EsceMario, pos3, Quaternion.identity);
			PoolManager.Spawn (EsceMario, pos4, Quaternion.identity);
			PoolManager.Spawn (EsceMario, pos5, Quaternion.identity);
			break;
		case 27: //Gear4
			//se muestra bloque mario
			PlayerPrefs.SetString ("Fondo", "EsceMario");
			//Spawn
			PoolManager.Spawn (EsceMario, pos1, Quaternion.identity);
			PoolManager.Spawn (EsceMario, pos2, Quaternion.identity);
			PoolManager.Spawn (EsceMario, pos3, Quaternion.identity);
			PoolManager.Spawn (EsceMario, pos4, Quaternion.identity);
			PoolManager.Spawn (EsceMario, pos5, Quaternion.identity);
			break;
		case 28: //Gear3
			//se muestra fondo batman
			PlayerPrefs.SetString ("Fondo", "EsceBatm");
			//Spawn
			PoolManager.Spawn (EsceBatm, pos1, Quaternion.identity);
			PoolManager.Spawn (EsceBatm, pos2, Quaternion.identity);
			PoolManager.Spawn (EsceBatm, pos3, Quaternion.identity);
			PoolManager.Spawn (EsceBatm, pos4, Quaternion.identity);
			PoolManager.Spawn (EsceBatm, pos5, Quaternion.identity);
			break;
		// 29 is the highest index with its own case and reuses Mine like 0 to 2; 30 or more goes
		// to default.
		case 29: //Gear0
			//se muestra fondo Mine
			PlayerPrefs.SetString ("Fondo", "EsceMine");
			//Spawn
			PoolManager.Spawn (EsceMine, pos1, Quaternion.identity);
			PoolManager.Spawn (EsceMine, pos2, Quaternion.identity);
			PoolManager.Spawn (EsceMine, pos3, Quaternion.identity);
			PoolManager.Spawn (EsceMine, pos4, Quaternion.identity);
			PoolManager.Spawn (EsceMine, pos5, Quaternion.identity);
			break;
		// Catches every index not listed above, including negatives, and shows Star, so any saved
		// value still yields five tiles and a "Fondo" name.
		default:
			//se muestra fondo Star
			PlayerPrefs.SetString ("Fondo", "EsceStar");
			//Spawn
			PoolManager.Spawn (EsceStar, pos1, Quaternion.identity);
			PoolManager.Spawn (EsceStar, pos2, Quaternion.identity);
			PoolManager.Spawn (EsceStar, pos3, Quaternion.identity);
			PoolManager.Spawn (EsceStar, pos4, Quaternion.identity);
			PoolManager.Spawn (EsceStar, pos5, Quaternion.identity);
			break;	
		}
	}

}

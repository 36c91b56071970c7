using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Una pool por nombre de prefab. Cada pool guarda porPool objetos como mucho y, cuando estan todos
/// fuera, reutiliza el que salio hace mas tiempo. Despierta antes que los que usan las pools.
/// </summary>
public class PoolManager : MonoBehaviour {

	public GameObject[] prefabs = new GameObject[0]; //los prefabs de las pools de la escena
	private const int porPool = 10;
	private static Dictionary<string, GameObject> modelos = new Dictionary<string, GameObject> ();
	private static Dictionary<string, List<GameObject>> pools = new Dictionary<string, List<GameObject>> ();

	void Awake () {
		//los objetos de la escena anterior ya no existen
		pools.Clear ();
		foreach (GameObject prefab in prefabs) {
			modelos[prefab.name] = prefab;
		}
	}

	public static GameObject Spawn (string pool) {
		GameObject prefab = modelos[pool];
		return Spawn (prefab, prefab.transform.position, prefab.transform.rotation);
	}

	public static GameObject Spawn (string pool, Vector3 pos, Quaternion rot) {
		return Spawn (modelos[pool], pos, rot);
	}

	//un prefab lanzado directamente tiene su pool al usarse la primera vez
	public static GameObject Spawn (GameObject prefab, Vector3 pos, Quaternion rot) {
		List<GameObject> pool = Pool (prefab.name);
		GameObject item = pool.Find (o => !o.activeSelf);
		if (item == null && pool.Count < porPool) {
			item = Instantiate (prefab, pos, rot);
			pool.Add (item);
			return item;
		}
		if (item == null) {
			item = pool[0]; //el mas antiguo
		}
		pool.Remove (item);
		pool.Add (item);
		item.transform.position = pos;
		item.transform.rotation = rot;
		item.SetActive (true);
		return item;
	}

	public static void ReciclePool (string pool) {
		foreach (GameObject item in Pool (pool)) {
			item.SetActive (false);
		}
	}

	static List<GameObject> Pool (string nombre) {
		if (!pools.ContainsKey (nombre)) {
			pools[nombre] = new List<GameObject> ();
		}
		return pools[nombre];
	}
}

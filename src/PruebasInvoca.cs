/*
 * On each press of the C key, spawns one object by pool name and one by prefab at salida's
 * position, rotated by Euler angles rx, ry and rz.
 */
using UnityEngine;

public class PruebasInvoca : MonoBehaviour {
	public string Lanza;
	public GameObject Lanza2;
	public Transform salida;
	public float rx;
	public float ry;
	public float rz;

	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.C)){
			PoolManager.Spawn(Lanza,salida.position, Quaternion.Euler(rx,ry,rz));
			PoolManager.Spawn(Lanza2,salida.position, Quaternion.Euler(rx,ry,rz));
		}
	}
}

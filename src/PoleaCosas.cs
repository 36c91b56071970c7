/*
 * On Start, spawns one pooled object named by the Loco1 string.
 */
using UnityEngine;

public class PoleaCosas : MonoBehaviour {
	public string Loco1;
	public string Loco2;
	public string Loco3;
	public string Loco4;
	public string Loco5;

	// Use this for initialization
	void Start () {
		PoolManager.Spawn (Loco1);
	}

}

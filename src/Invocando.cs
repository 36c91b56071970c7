using UnityEngine;

/// <summary>
/// Mientras esta activado lanza enemigos y gemas de sus pools delante del heroe, cada pocos segundos.
/// </summary>
public class Invocando : MonoBehaviour {

	public string[] locos = new string[0]; //nombres de las pools de enemigos y gemas
	public float distancia = 30f;
	public float cadencia = 2f;
	private float siguiente;

	void OnEnable () {
		siguiente = Time.time + cadencia;
	}

	void Update () {
		if (Time.time >= siguiente) {
			siguiente = Time.time + cadencia;
			PoolManager.Spawn (locos[Random.Range (0, locos.Length)], GestorCosas.miBoss.position + Vector3.forward * distancia, Quaternion.identity);
		}
	}
}

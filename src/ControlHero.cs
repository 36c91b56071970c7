using UnityEngine;
using UnityConstants;

/// <summary>
/// Va en cada prefab de heroe: corre hacia delante mientras esta activado, recoge gemas y muere con los enemigos.
/// </summary>
public class ControlHero : MonoBehaviour {

	public GameObject decorado; //el fondo del heroe, GestorCosas se lo pasa a CreaBack
	public float velocidad = 10f;

	void Update () {
		transform.position = transform.position + Vector3.forward * velocidad * Time.deltaTime;
	}

	void OnTriggerEnter (Collider otro) {
		if (otro.gameObject.tag == Tags.Gema) {
			PlayerPrefs.SetInt ("Piedras", PlayerPrefs.GetInt ("Piedras") + 1);
			otro.gameObject.SetActive (false); //vuelve a su pool
		}
		if (otro.gameObject.tag == Tags.Enemigo) {
			enabled = false; //se para al morir
			GameObject.Find ("Gestor").GetComponent<GestorCosas> ().Estadeando (GestorCosas.Estados.Morir);
		}
	}
}

using UnityEngine;

/// <summary>
/// Muestra el fondo del decorado del heroe en cuanto GestorCosas se lo pasa.
/// </summary>
public class CreaBack : MonoBehaviour {

	public GameObject queEscena; //el decorado del heroe, lo pone GestorCosas.Start
	private GameObject fondo;

	void Update () {
		//el orden de los Start no es fijo: se crea cuando llega
		if (queEscena && !fondo) {
			fondo = Instantiate (queEscena, transform.position, Quaternion.identity);
		}
	}
}

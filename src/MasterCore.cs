using UnityEngine;

/// <summary>
/// Cuenta los puntos de la partida con el tiempo mientras se juega, siguiendo los eventos de GestorCosas.
/// </summary>
public class MasterCore : MonoBehaviour {

	public static int misPtos; //puntos de la partida
	public float ptosPorSegundo = 10f;
	private bool contando;
	private float resto;

	void OnEnable () {
		GestorCosas.Jugando += Cuenta;
		GestorCosas.Continuar += Cuenta;
		GestorCosas.EnPausa += Para;
		GestorCosas.Moris += Para;
		GestorCosas.Menude += Para;
	}

	void OnDisable () {
		GestorCosas.Jugando -= Cuenta;
		GestorCosas.Continuar -= Cuenta;
		GestorCosas.EnPausa -= Para;
		GestorCosas.Moris -= Para;
		GestorCosas.Menude -= Para;
	}

	void Cuenta () {
		contando = true;
	}

	void Para () {
		contando = false;
	}

	void Update () {
		if (contando) {
			resto += Time.deltaTime * ptosPorSegundo;
			misPtos += (int)resto;
			resto -= (int)resto;
		}
	}
}

// Stand-in for the SwipeControl carousel script (outside code, written from SwipeCS3D's calls): a mouse drag
// inside the rect moves currentValue by one for each partWidth dragged; smoothValue eases toward it.
using System;
using UnityEngine;

public class SwipeControl : MonoBehaviour
{
	public bool skipAutoSetup;
	public bool clickEdgeToSwitch = true; // su llamador solo lo apaga: no hay clics en los bordes
	public int maxValue, currentValue, startValue;
	public float partWidth = 1, smoothValue;
	public float velocidad = 4f; // valores por segundo que avanza smoothValue
	Rect mouseRect;
	bool arrastrando;
	float desdeX;
	int desdeValor;

	void Start ()
	{
		if (!skipAutoSetup) Setup ();
	}

	public void SetMouseRect (Rect rect) { mouseRect = rect; }

	public void Setup ()
	{
		currentValue = startValue;
		smoothValue = startValue;
	}

	void Update ()
	{
		if (Input.GetMouseButtonDown (0) && mouseRect.Contains (Input.mousePosition)) {
			arrastrando = true;
			desdeX = Input.mousePosition.x;
			desdeValor = currentValue;
		}
		if (!Input.GetMouseButton (0)) arrastrando = false;
		// arrastrar a la izquierda va al siguiente
		if (arrastrando) currentValue = Mathf.Clamp (desdeValor + (int)((desdeX - Input.mousePosition.x) / partWidth), 0, maxValue);
		float paso = Time.deltaTime * velocidad;
		smoothValue = Mathf.Abs (currentValue - smoothValue) <= paso ? currentValue : smoothValue + Math.Sign (currentValue - smoothValue) * paso;
	}
}

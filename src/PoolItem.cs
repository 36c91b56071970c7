using UnityEngine;

/// <summary>
/// Base de los objetos que se sacan de las pools de PoolManager.
/// </summary>
public class PoolItem : MonoBehaviour {
}

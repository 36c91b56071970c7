using UnityEngine;

/// <summary>
/// Extends the background while construyo is true. Each step spawns the next tile one sprite height
/// further along z, then moves this object to that new edge.
/// </summary>
public class ReplicaFondo : PoolItem {

	public SpriteRenderer delSuelo;
	private float siguimue;
	private string fondo;
	private bool construyo;
	private Transform miTrans;
	private int PlayerNow;
	public string EsceIron;
	public string EsceBatm;
	public string EsceMario;
	public string EsceMine;
	public string EsceStar;

	// Use this for initialization
	void Awake () {
		PoolManager.ReciclePool ("EsceIron");
		PoolManager.ReciclePool ("EsceBatm");
		PoolManager.ReciclePool ("EsceMario");
		PoolManager.ReciclePool ("EsceMine");
		PoolManager.ReciclePool ("EsceStar");

		// siguimue comes from delSuelo's sprite, so delSuelo and its sprite must be assigned
		// before Awake runs.
		PlayerNow = PlayerPrefs.GetInt ("PlayerActual");
		//asignamos la posición a la variable
		miTrans = this.transform;
		//recuperamos el fondo a instanciar
		fondo = PlayerPrefs.GetString("Fondo");
		//recuperamos el valor de la medida en y del sprite del fondo
		siguimue = delSuelo.sprite.bounds.size.y;
		//nivel de colisión layer 12
		gameObject.layer = 12;
		//posición inicial del fondo
		transform.position = miTrans.position;
	}

	/// <summary>
	/// The first tick comes after 0.1 seconds and then every 0.5. OnDisable cancels it, so
	/// re-enabling does not stack a second repeat.
	/// </summary>
	void OnEnable () {
		PlayerNow = PlayerPrefs.GetInt ("PlayerActual");
		// CambiScen rewrites "Fondo" before it is read below, so fondo always matches the set
		// chosen here.
		CambiScen (PlayerNow);

		//recuperamos variable fondo
		fondo = PlayerPrefs.GetString ("Fondo");
		//ponemos construyo a true para que se genere los suelos
		construyo = true;
		//repetimos siguiente piso cada medio segundo
		InvokeRepeating("FalsoUpdate",0.1f,0.5f);
	}

	/// <summary>
	/// This is only called with a Renderer on this object. It spawns one tile at once instead of
	/// waiting for the next tick.
	/// </summary>
	void OnBecameVisible () {
		//ponemos construyo a true para que se genere los suelos
		construyo = true;
		SiguientePiso ();
	}

	void SiguientePiso(){
		//si construyo es true instanciamos la siguiente esceneta de fondo
		if (construyo) {
			// Example: with a sprite 20 units tall and this object at z 100, the tile spawns at
			// (-307, 0, 120) and this object moves to z 120, so the next tile goes to 140. x and y
			// stay fixed wherever this object sits.
			Vector3 new_pos = new Vector3(-307,0,transform.position.z+siguimue);
			PoolManager.Spawn(fondo, new_pos, Quaternion.identity);
			//desplazamos la posición para que no se solapen los fondos
			miTrans.position = new Vector3(miTrans.position.x,miTrans.position.y,miTrans.position.z+siguimue); 

		}


	}

	//cuando salga del campo de visión le ponemos construyo a false para que no duplique fondos
	void OnBecameInvisible () {
		// OnEnable and OnBecameVisible set construyo back to true.
		construyo = false;

	}

	void OnDisable (){
		construyo = false;
		CancelInvoke ("FalsoUpdate");

	}
		
	void Start () {
		
	}
	
	void FalsoUpdate () {
		if (construyo) {
			SiguientePiso ();
		}
	}

	/// <summary>
	/// Indices 12 to 15 and every unlisted value select Star here, and this mapping has no Jakku
	/// entry.
	/// </summary>
	private void CambiScen(int Escen){

		switch (Escen) {
		case 0: //Gear0
			//se muestra fondo Mine
			PlayerPrefs.SetString ("Fondo", "EsceMine");
			//Spawn
			PoolManager.Spawn (EsceMine);
			break;
		case 1:	//Gear0
			PlayerPrefs.SetString ("Fondo", "EsceMine");
			//Spawn
			PoolManager.Spawn (EsceMine);
			break;
		case 2:	//Gear0
			PlayerPrefs.SetString ("Fondo", "EsceMine");
			//Spawn
			PoolManager.Spawn (EsceMine);
			break;
		case 3:	//Gear1
			//se muestra bloque mario
			PlayerPrefs.SetString ("Fondo", "EsceMario");
			//Spawn
			PoolManager.Spawn (EsceMario);
			break;
		case 4:	//Gear1
			//se muestra bloque mario
			PlayerPrefs.SetString ("Fondo", "EsceMario");
			//Spawn
			PoolManager.Spawn (EsceMario);
			break;
		case 5:	//Gear2
			//se muestra fondo iron
			PlayerPrefs.SetString ("Fondo", "EsceIron");
			//Spawn
			PoolManager.Spawn (EsceIron);
			break;
		case 6:	//Gear2
			//se muestra fondo iron
			PlayerPrefs.SetString ("Fondo", "EsceIron");
			//Spawn
			PoolManager.Spawn (EsceIron);
			break;
		case 7:	//Gear2
			//se muestra fondo iron
			PlayerPrefs.SetString ("Fondo", "EsceIron");
			//Spawn
			PoolManager.Spawn (EsceIron);
			break;
				case 8:	//Gear3
			//se muestra fondo batman
			PlayerPrefs.SetString ("Fondo", "EsceBatm");
			//Spawn
			PoolManager.Spawn (EsceBatm);
			break;
		case 9: //Gear3
			//se muestra fondo batman
			PlayerPrefs.SetString ("Fondo", "EsceBatm");
			//Spawn
			PoolManager.Spawn (EsceBatm);
			break;
		case 10: //Gear3
			//se muestra fondo batman
			PlayerPrefs.SetString ("Fondo", "EsceBatm");
			//Spawn
			PoolManager.Spawn (EsceBatm);
			break;
		case 11: //Gear4
			//se muestra bloque mario
			PlayerPrefs.SetString ("Fondo", "EsceMario");
			//Spawn
			PoolManager.Spawn (EsceMario);
			break;
		case 12: //Gear5
			//se muestra fondo Star
			PlayerPrefs.SetString ("Fondo", "EsceStar");
			//Spawn
			PoolManager.Spawn (EsceStar);
			break;
		case 13: //Todos Star
			//se muestra fondo Star
			PlayerPrefs.SetString ("Fondo", "EsceStar");
			//Spawn
			PoolManager.Spawn (EsceStar);
			break;
		case 14:
			//se muestra fondo Star
			PlayerPrefs.SetString ("Fondo", "EsceStar");
			//Spawn
			PoolManager.Spawn (EsceStar);
			break;
		case 15: //Gear5
			//se muestra fondo Star
			PlayerPrefs.SetString ("Fondo", "EsceStar");
			//Spawn
			PoolManager.Spawn (EsceStar);
			break;		
		default:
			//se muestra fondo Star
			PlayerPrefs.SetString ("Fondo", "EsceStar");
			//Spawn
			PoolManager.Spawn (EsceStar);
			break;	
		}
	}



}

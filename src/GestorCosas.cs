using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// Scene controller for the Play scene. Static fields keep their values when the scene is reloaded;
/// instance fields are rebuilt on each load.
/// </summary>
public class GestorCosas : MonoBehaviour {

	private int PlayerNow;
	private GameObject SlecPlayer;
	private ControlHero MueveLocos;

	/// <summary>
	/// Static, so it survives LoadScene("Play"). Start sets it back to Menude on every load.
	/// </summary>
	public static Estados estado = Estados.Menude;
	public static Transform miBoss;

	public static int powerup;

    /// <summary>
    /// Static counter that survives scene reloads. Each Start subtracts one, so the first ad is
    /// tried on the 15th load. After an ad is shown it restarts at 5.
    /// </summary>
    public static int contadorAds = contadorReset;



	public enum Estados
	{
		Jugando,
		EnPausa,
		Menude,
		Morir,
		Continuar
	}
	public Image Logo; //Logotipo del Juego, el animado
	public Animation LogoOut; //Logotipo del Juego que se queda en pantalla

	public GameObject Manita; 
	public Invocando TiraLocos;
	public Canvas MenuPlay; //Los botones del Menu Play
	public Canvas MenuSPj; //Los botones de comprar personajes
	public GameObject MenuWP; //Los botones de comprar armas
	public GameObject menulg;
	public Canvas MenuSett; //Menu de Opciones
	public GameObject ActivaParti; //Elemento que se desactiva al empezar
	public GameObject Flash;
	public GameObject CompraPj;
	public GameObject CompraAm;
	public GameObject TocaStart;
	public GameObject EligePj;
	public GameObject BloqueCompr;
	public GameObject Todopj;
	public GameObject BloqueWeapo;
	public GameObject MainCamera;
	public GameObject MenuDead; //Menu donde pone que has muerto
	private int partidas;
	public  AudioSource miAudio;
	public AudioClip aPlay;
	public GameObject MenuSlot;
	public GameObject bSlot;
	public bool decompraS;
	public GameObject gmas;
	public GestorDatos miMAster;
	private bool jugado;
	private int primeravez;
	public GameObject CarteExit;
	private bool usamenu;
	public GameObject  elRegal;
	public OneSigSt miOne;
	public GameObject tutorial;
	private int usado;
	public CreaBack miDeco;
	private const int contadorReset = 15;

	//PARA LA COMPRA
	//para que el personaje se randomice
	private int randomizado;
	public int RandomCoge;
	GameObject sorteo;
	public GameObject bckgCompraPj;
	public Text txCompraPj;
	public GameObject bckgAvisoSet; //Fondo del aviso en el menu de sonido
	public Text txRestoSet; //Texto del aviso en el menu de sonido
	//para mostrar los personajes aleatorios
	public GameObject [] miPlayer = new GameObject[0];
	public List<GameObject> locktienda = new List<GameObject>();

	//Eventos que avisan del cambio de estado del juego
	public delegate void EstadoActual();
	/// <summary>
	/// Estadeando raises these directly, so each one needs a subscriber before its state is
	/// entered.
	/// </summary>
	public static event EstadoActual Moris, Jugando, EnPausa, Continuar, Menude;

	//Actualiza el estado del gestor
	public static void CambiaEstado(Estados nestado)
	{
		if (estado == nestado)
			return;
		
		estado = nestado;
	}

	//Dice si el estado actual es el indicado
	public static bool EsEStado(Estados nestado)
	{
		if (estado == nestado)
			return true;
		else
			return false;
	}

	//SI ESTAS JUGANDO
	public static bool EsJugando { 
		get { 
			return EsEStado (Estados.Jugando); 
		} 
	}

//SI ESTAS PAUSA
	public static bool EsPausado { 
		get { 
			return EsEStado (Estados.EnPausa); 
		} 
	}
//SI ESTAS EN EL MENU
	public static bool EsMenu { 
		get { 
			return EsEStado (Estados.Menude); 
		} 
	}

//Muestra u oculta el aviso de la compra de personajes
	public void ActAvisoPj(bool oestado)
	{
		
		bckgCompraPj.SetActive(oestado);
		txCompraPj.enabled = (oestado);
    }

//Muestra u oculta el aviso del menu de opciones
	public void ActAvisoSet(bool oestado)
	{

		bckgAvisoSet.SetActive(oestado);
		txRestoSet.enabled = (oestado);
	}

	/// <summary>
	/// Must run before Start, which reads randomizado and PlayerNow. miPlayer needs at least 12
	/// entries, because index 11 is the default hero.
	/// </summary>
	void Awake()
	{
		
		usado = PlayerPrefs.GetInt("TutoIntro");
		if (usado == 1)
		{ 
			tutorial.SetActive(false);
		}
		tutorial.SetActive(false);
		primeravez = PlayerPrefs.GetInt("GuardaPrimer"); //Es la primera vez que juegas
		usamenu = true;
		if (primeravez == 0) //Si es la primera vez que entras en el juego
		{
		//guarda que ya se ha jugado y el personaje por defecto
			primeravez = 1;
			PlayerPrefs.SetInt("GuardaPrimer", 1);
			// On first launch, hero 11 is selected and "Dogi" is marked unlocked, so the draw
			// always has an entry.
			PlayerNow = 11;
			PlayerPrefs.SetInt("PlayerActual", 11);
			PlayerPrefs.SetInt("Dogi", 1);
		}
		else //si no, carga lo guardado
		{
			// Only read on later launches, so the games counter starts at 0 on first launch.
			partidas = PlayerPrefs.GetInt("Partidas");
			PlayerNow = PlayerPrefs.GetInt("PlayerActual");
		}
	//personaje actual, o uno sorteado si esta activada la opcion de randomizar
		SlecPlayer = miPlayer[PlayerNow];
		randomizado = PlayerPrefs.GetInt("Randomiza");
		if (randomizado == 1)
		{
			Sortea();
			SlecPlayer = sorteo;
		}
	}

//sortea un pj entre los que estan desbloqueados
	GameObject Sortea()
	{
		//recorro el array de personajes para ver cuales estan comprados
		foreach (GameObject miPj in miPlayer)
		{
			int mipjotete = PlayerPrefs.GetInt(miPj.name);
			//si el personaje lo hemos comprado lo guardo en la lista de sorteables
			if (mipjotete == 1)
			{
				locktienda.Add(miPj.gameObject);
			}
		}
//si no hemos comprado ninguno metemos el pj por defecto
		if (locktienda.Count == 0)
			{
				locktienda.Add(miPlayer[11]);
			}
		// The int upper bound is exclusive. With 3 candidates the draw is 0, 1 or 2.
		RandomCoge = Random.Range(0, locktienda.Count);
		sorteo = locktienda[RandomCoge];//el que te toca esta partida
		return sorteo;
	}

	public void SacaLg()
	{
		menulg.SetActive(true);
		MenuSett.enabled = false;
	}

	public void QuitaLg()
	{
		menulg.SetActive(false);
		MenuSett.enabled = true;
	}

	/// <summary>
	/// Reloads the scene so its texts are rebuilt in the new language.
	/// </summary>
	public void CmbLg(string Lang)
	{
		Language.SwitchLanguage(Lang);
		SceneManager.LoadScene("Play"); //recarga la escena con el nuevo idioma
	}

	void Start()
	{
		Logo.enabled = true;
		Purchaser.Instance.miGestor = this; //el Purchaser que sigue entre escenas avisa en esta
		//crea el pj sorteado o el seleccionado
		if (randomizado == 1)
		{ 
			Sortea();
			SlecPlayer = Instantiate(sorteo);
		}
		else
		{ 
			SlecPlayer = Instantiate(miPlayer[PlayerNow]);
		}
		MueveLocos = SlecPlayer.GetComponent<ControlHero>();
		miDeco.queEscena = MueveLocos.decorado;
		// Published statically as the hero's transform. This object's own transform is used if
		// none is found.
		miBoss = SlecPlayer.GetComponent<Transform>();
		if (miBoss == null)
		{
			miBoss = gameObject.transform;
		}
		// The hero stays still until a run starts through Estadeando(Jugando).
		MueveLocos.enabled = false;
         CambiaEstado(Estados.Menude);
        estado = Estados.Menude;
		Estadeando (estado);
        //Ads: abro o no un anuncio en el menú
        contadorAds--;

        // If no video is ready, the counter stays at zero or below, so the next scene load tries
        // again.
        if (contadorAds <= 0)
        {
            ResetCont();
        }
        
         MenuSPj.enabled = false;
        
        
    }

    public void ResetCont()
    {
        if (Advertisement.IsReady("video"))
        {
            Advertisement.Show();
            contadorAds = 5;
        }
    }

    public void Muerto()
	{
		MenuDead.SetActive (true);
	}

	/// <summary>
	/// The logo fades in over 0.5 s and holds until 0.8 s. It then starts a 1 s fade-out, and the
	/// play menu is enabled one frame later, before that fade ends.
	/// </summary>
	IEnumerator FadeOutLevelLabel()
	{ 
		Flash.SetActive(true);
		Logo.CrossFadeAlpha(1, 0.5f, false);
		yield return new WaitForSeconds(0.8f);
		Logo.CrossFadeAlpha (0, 1, false);
		yield return null;
		MenuPlay.enabled = true;
	}


	/// <summary>
	/// Los estados son 
	/// MENU (cuando menu)
	/// MORIR (cuando mueres)
	/// CONTINUAR (cuando continuas)
	/// PAUSA (cuando pausas)
	/// JUGANDO (cuando juegas)
	/// </summary>
	/// <param name="que">Que.</param>
	public void Estadeando (Estados que)
	{
		switch (que) 
		{
		case Estados.Menude:
			PlayerPrefs.SetInt ("Sigue", 0);
			CambiaEstado (Estados.Menude);
			Logo.enabled = true;
			MenuDead.SetActive (false);
			TiraLocos.enabled = false;
			StartCoroutine (FadeOutLevelLabel ());
			Manita.SetActive (true);
			Menude ();
			break;
		case Estados.Jugando:
			CambiaEstado (Estados.Jugando);
			CarteExit.SetActive (false);
			MenuPlay.enabled = true;
			LogoOut.enabled = true;
			Manita.SetActive (false);
			CompraPj.SetActive (false);
			gmas.SetActive (false);
			CompraAm.SetActive (false);
			bSlot.SetActive (false);
			TiraLocos.enabled = true;
			MueveLocos.enabled = true;
			Jugando ();
			break;
		case Estados.Continuar:
			Continuendo ();
			Continuar ();
			break;
		case Estados.EnPausa:
			CambiaEstado (Estados.EnPausa);
			EnPausa ();
			MueveLocos.enabled = false;
			break;
		case Estados.Morir:
			MenuDead.SetActive (true);
			CambiaEstado (Estados.Morir);
			// The score is sent before the Moris event is raised.
			miMAster.Mandar();
			Moris ();
			MenuPlay.enabled = true;
			miOne.SendCosas();
			break;

		}
	}

	public void ComprasPJ()
	{
		bckgCompraPj.SetActive(false);
		txCompraPj.text = string.Empty;
		MenuSlot.SetActive(false);
		MenuSPj.enabled = true;
		MenuPlay.enabled = false;
		EligePj.SetActive(true);
       MenuSPj.enabled = true;
		gmas.SetActive(false);
		MenuWP.SetActive(false);
		BloqueCompr.SetActive(true);
		Todopj.SetActive(true);
		MainCamera.SetActive(false);
		BloqueWeapo.SetActive(false);
        decompraS = true;
	}

	public void ComprasWP()
	{
		MenuSlot.SetActive(false);
		EligePj.SetActive(false);
		MenuPlay.enabled = false;
		MenuSPj.enabled = false;
		gmas.SetActive(false);
		MenuWP.SetActive(true);
		BloqueCompr.SetActive(false);
		Todopj.SetActive(false);
		BloqueWeapo.SetActive(true);
		MainCamera.SetActive(false);
	}

	public void SlotsWin()
	{
		MenuSlot.SetActive(true);
		EligePj.SetActive(false);
		MenuPlay.enabled = false;
		MenuSPj.enabled = false;
		gmas.SetActive(false);
		MenuWP.SetActive(false);
		BloqueCompr.SetActive(false);
		Todopj.SetActive(false);
		BloqueWeapo.SetActive(false);
		MainCamera.SetActive(false);
	}

	public void aMain()
	{
		decompraS = false;
		SceneManager.LoadScene("Play");
	}

	public void aSetting()
	{
		MenuSett.enabled = true;
		MenuDead.SetActive (false);
		MenuPlay.enabled = false;
		elRegal.SetActive(false);
	}

	/// <summary>
	/// Starts a fresh run. The score is zeroed before entering Jugando, and the saved count of
	/// games goes up by one.
	/// </summary>
	public void NoUpdate()
	{
		MasterCore.misPtos = 0;
		Flash.SetActive(false);
		TocaStart.SetActive(false);
		Manita.SetActive(false);
        miAudio.PlayOneShot(aPlay,0.6f);
		MueveLocos.enabled = true;
		ActivaParti.SetActive(false);
		Estadeando(Estados.Jugando);
		partidas++;
		PlayerPrefs.SetInt("Partidas",partidas);
    }

	/// <summary>
	/// Resumes after death and keeps the current score. This also counts as a game.
	/// </summary>
	public void Continuendo()
	{
		miAudio.PlayOneShot(aPlay, 0.6f);
		MueveLocos.enabled = true;
		MenuDead.SetActive(false);
		Estadeando(Estados.Jugando);
		partidas++;
		PlayerPrefs.SetInt("Partidas",partidas);
	}

	public void Exit()
	{
		Application.Quit ();
	}

	public void CancelExit()
	{
		CarteExit.SetActive (false);
	}

	/// <summary>
	/// Accepts Escape again 1.4 s after a press, so one press causes only one change.
	/// </summary>
	IEnumerator CambiMn()
	{
		yield return new WaitForSeconds(1.4f);
		usamenu = true;
	}

	void Update ()
	{
		// Each later branch also checks usamenu. Once one branch clears it, the rest are skipped,
		// so pausing does not unpause on the same press.
		if (Input.GetKeyDown (KeyCode.Escape) && usamenu) 
		{ 
			StartCoroutine (CambiMn ());
			if (estado == Estados.Menude) 
			{ 
				usamenu = false;
				CarteExit.SetActive (true);
		
			}
			if (estado == Estados.Jugando && usamenu) 
			{ 
				usamenu = false;
				Estadeando(Estados.EnPausa);
			}
			if (estado == Estados.EnPausa && usamenu) 
			{ 
				usamenu = false;
				Estadeando(Estados.Jugando);
			}
			if (estado == Estados.Morir && usamenu) 
			{
				SceneManager.LoadScene("Play");
				}
		}
	}//Fin update
}//fin gestor

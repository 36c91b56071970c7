/*
 * Runs a swipe-driven character carousel. A SwipeControl holds the selected index, and Update
 * places each object in obj from its smoothed value each frame. Update also shows the selected
 * entry's name and lock state, which PlayerPrefs stores under the object's own name. Elige,
 * SiCompra and the purchase methods then start the Play scene, spend the stored "Piedras" count,
 * or pass the entry to the Purchaser found on the "Compras" object. Pack purchases unlock fixed
 * sets of keys and hide that pack's object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.Purchasing;

public class SwipeCS3D : MonoBehaviour
{
    public Text Name;
    public Text MonedaS;
    public Image Coste;
    public Sprite Nada;
    public Sprite Comp;
    public Sprite Speci;
    public SwipeControl swipeCtrl;
    public float minXPos;
    public float maxXPos = 115f;
    public float swipeSmoothFactor = 1f;
    public Transform[] obj = new Transform[0];
    private float xDist;
    private string cogido;
    private int elPj;
    private int Perlas;
    public static SwipeCS3D instance = null;
    private bool liberado;
    public GestorCosas miGestor;
    private Purchaser miPurch;
    int minePack;
    int starsPack;
    public GameObject ominePack;
    public GameObject oStarsPack;

    /// <summary>
    /// Hides the pack entries whose flag is already 1, so owned packs drop out of the carousel.
    /// </summary>
    void Awake()
    {
        minePack = PlayerPrefs.GetInt("MinePack");
        starsPack = PlayerPrefs.GetInt("StarsPack");

        if(minePack == 1) ominePack.SetActive(false);
         if(starsPack == 1) oStarsPack.SetActive(false);

        miPurch = GameObject.Find("Compras").GetComponent<Purchaser>();
        PlayerPrefs.SetInt("Dogi",1);
    }

    void Start()
    {
        miPurch = GameObject.Find("Compras").GetComponent<Purchaser>();
        xDist = maxXPos - minXPos;
        if (!swipeCtrl) swipeCtrl = gameObject.AddComponent<SwipeControl>();
        swipeCtrl.skipAutoSetup = true;
        swipeCtrl.clickEdgeToSwitch = false;
        swipeCtrl.SetMouseRect(new Rect(0, 0, Screen.width, Screen.height));
        // The index runs from 0 to obj.Length - 1, starting at the last entry. For example, 5
        // objects give maxValue 4, currentValue 4 and startValue 2.
        swipeCtrl.maxValue = obj.Length - 1;
        swipeCtrl.currentValue = swipeCtrl.maxValue;
        swipeCtrl.startValue = Mathf.RoundToInt(swipeCtrl.maxValue * 0.5f);
        swipeCtrl.partWidth = Screen.width / swipeCtrl.maxValue / 0.5f;
        swipeCtrl.Setup();
        // With 5 objects this is 0.25, so neighbouring entries sit xDist / 4 apart.
        swipeSmoothFactor = 1f / swipeCtrl.maxValue;
    }
    void OnEnable()
    {
        // Re-read each time the object is enabled, so the shown count follows changes made
        // elsewhere.
        Perlas = PlayerPrefs.GetInt("Piedras");
        MonedaS.text = Perlas.ToString();
    }
    public void Restorating()
    {
        miPurch.RestorePurchases();
    }
    void Update()
    {
       Name.text = obj[swipeCtrl.currentValue].name;
       cogido = obj[swipeCtrl.currentValue].name;
       // A key that is missing reads as 0, which counts as locked, and 1 means unlocked. The
       // checks below run in order, so "???" overrides the locked sprite and an unlocked entry
       // overrides both.
       elPj = PlayerPrefs.GetInt(obj[swipeCtrl.currentValue].name);
       if(elPj == 0)
       {
           Coste.sprite = Comp;
    
        }
       if(Name.text == "???"){
       
       Coste.sprite = Speci;
       }
       if(elPj == 1)
       {
           Coste.sprite = Nada;
       }
        // Once a pack is owned its cost image is hidden.
        if(cogido == "MinePack" && minePack == 1 || cogido == "StarsPack" && starsPack == 1)
            {
            Coste.enabled = false;
            }else{
                Coste.enabled = true;
            }

        for (var a = 0; a < obj.Length; a++)
        {
            // x = minXPos + (a - smoothValue) * xDist / maxValue, so the centred entry sits at
            // minXPos. y is 1 at the centre and drops to 0.5 once an entry is half a step away.
            obj[a].position = new Vector2(minXPos + (a * xDist * swipeSmoothFactor) - swipeCtrl.smoothValue * swipeSmoothFactor * xDist, 1 * (1 - Mathf.Clamp(Mathf.Abs(a - swipeCtrl.smoothValue), 0f, 0.5f)));
        }
    }
    public void Libera(bool Este)
    {
        PlayerPrefs.SetInt(cogido,1);
        PlayerPrefs.SetInt("PlayerActual", swipeCtrl.currentValue);
        print("el elegido es el "+swipeCtrl.currentValue);
    }
    /// <summary>
    /// pack must match the lowercase ids exactly. Any other value unlocks nothing.
    /// </summary>
    public void LiberaPack(bool Este, string pack)
    {
        if(pack == "minepack"){
        PlayerPrefs.SetInt("Creepers",1);
        PlayerPrefs.SetInt("EnderMen",1);
        PlayerPrefs.SetInt("Esteve",1);
        ominePack.SetActive(false);
        }
        
        if(pack == "starspack"){
        PlayerPrefs.SetInt("Hann Solo",1);
        PlayerPrefs.SetInt("Jedi",1);
        PlayerPrefs.SetInt("TRooper",1);
        PlayerPrefs.SetInt("B2D2",1);
        PlayerPrefs.SetInt("Cap trooper",1);
        PlayerPrefs.SetInt("Finn",1);
        PlayerPrefs.SetInt("Poe Daemon",1);
        PlayerPrefs.SetInt("Ren",1);
        oStarsPack.SetActive(false);
        }
    }
    /// <summary>
    /// "Random" loads Play with randomising on. A "???" entry stops here. A locked entry goes to a
    /// real-money purchase, and an unlocked non-pack entry becomes PlayerActual before Play loads.
    /// </summary>
    public void Elige()
    {
        if(cogido == "Random"){
            PlayerPrefs.SetInt("Randomiza",1);
            SceneManager.LoadScene("Play");
        }
        if(Name.text == "???")
        {
            return;
        }else if(elPj == 0)
        {
            miconvert(cogido.Trim());
        }
        if(elPj == 1 && cogido != "MinePack" && cogido != "StarsPack")
        {
        PlayerPrefs.SetInt("Randomiza",0);
        miGestor.Estadeando(GestorCosas.Estados.Menude); 
        PlayerPrefs.SetInt("PlayerActual",swipeCtrl.currentValue);
        SceneManager.LoadScene("Play");
        }
    }

    public void MasGemas()
    {
        miPurch.BuyConsumable();
    }

    /// <summary>
    /// Strips all whitespace and lowercases the value to form the product id, so "Hann Solo"
    /// becomes "hannsolo". The return value keeps its original case.
    /// </summary>
    public string miconvert(string value)
    {
        value =  System.Text.RegularExpressions.Regex.Replace (value, @"\s+", string.Empty);
        miPurch.BuyNonConsumable(value.ToLower());
        return value;
    }

    /// <summary>
    /// Costs 10 Piedras. With fewer it does nothing. Otherwise it saves the balance, unlocks and
    /// selects the entry, and starts Play.
    /// </summary>
    public void SiCompra()
    { 
        if (Perlas >= 10){
        Perlas -= 10;
        PlayerPrefs.SetInt("Piedras",Perlas);
        PlayerPrefs.SetInt("PlayerActual",swipeCtrl.currentValue);
        PlayerPrefs.SetInt(cogido,1);
        PlayerPrefs.SetInt("Randomiza",0);
        SceneManager.LoadScene("Play");
        }
    }
} 

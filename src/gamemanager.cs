/*
 * Holds the shared game state that enemies, pickups and weapons read and change: health,
 * experience, level, score, kill counts, the magic flag, and bullet and axe lives. Update handles
 * pause, the health and experience bars, death and the record, level-ups that open the upgrade
 * menu, the magic timer, and one-time difficulty steps at set levels that change spawner and enemy
 * values. Enemies report through AumentarPuntuacion, BalaVida and AzadaVida, and upgrade buttons
 * call Millora1 to Millora3, which each resume time. Screen options fill a resolution dropdown and
 * apply choices saved in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class gamemanager : MonoBehaviour
{
    

    public Jugador Jugador;

    public int nivel = 1;
    public float experienciaMaxima = 100f;

    public Spawner spawner;

    public Hacada Azada;

    public Image vidaIMG;
    public Image ExperienciaIMG;

    public GameObject AzadaObject;

    /// <summary>
    /// Upgrade levels are kept as private flags so that each milestone in Update is applied once.
    /// </summary>
    public int DisparsJuagdor = 1;

    public Toggle toggle;

    public TMP_Dropdown resolucionesDropDown;
    

    private int puntuacio;
    public float vidaActual;
    public float vidaMaxima;
    public float puntuacioMaxima;
    public float Experiencia;
    public int Enemigs1Morts;
    public int Enemigs2Morts;
    public int Enemigs3Morts;

    public bool JugadorMort;
    public bool mag;
    public bool Enemig4Bool;




    public float duracionMagia = 5f;
    public int donarVidaSumar = 20;
    public bool donarVida;
    

    

    public GameObject panelGameOver;

    public GameObject panelKills;
    public GameObject barraVida;
    public GameObject menuPause;
    public GameObject menuPauseSecundario;
    public GameObject panelScreen;

    public Text puntuacioE1;
    public Text puntuacioE2;
    public Text puntuacioE3;

    public Text puntuacioTXT;
    public Text puntuacioRecord;
    public Text puntuacioActualTXT;
    private bool gamePaused = false;
    public GameObject upgradeMenu;
    public float ExisPeVelocitat;
    public int vidasAzad = 2;
    public int vidasAzadMes;
    public int vidasBala = 1;
    public bool TpAzada;
    public int vidasBalaMes = 1;

    public bool balaMorir;

    public Enemig1 enemig1;
    public Enemig2 enemig2;
    public Enemig3 enemig3;
    public Enemig4 enemig4;

    public Image barraVidaEnemigo4;
    public float DañoBala = 1f;
    public float DañoHacha = 1.5f;
    private bool complet1 = false;
    private bool complet2 = false;
    private bool complet3 = false;
    private bool complet5 = false;
    private bool complet9 = false;
    private bool complet13 = false;
    private bool complet14 = false;
    private bool complet15 = false;
    private int comprovador = 0;
    private bool magActiva = false;

    public bool dispararAprop = false;
    public bool AzadaRota = false;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        CargarRecord();
        // ActivarAzada acts only when AzadaRota is true; it starts false, so this first call
        // changes nothing until Millora2 has been picked.
        Invoke("ActivarAzada", 3f);
        if (Screen.fullScreen)
        {
            toggle.isOn = true;
        }
        else
        {
            toggle.isOn = false;
        }
    }

    private Resolution[] resoluciones;
    // Update is called once per frame
    void Update()
    {
        // Escape is ignored while the upgrade menu or game-over panel is open, so neither can be
        // closed by unpausing.
        if (Input.GetKeyDown(KeyCode.Escape) && !upgradeMenu.activeSelf && !panelGameOver.activeSelf)
        {
            

            if (!gamePaused)
            {
                Time.timeScale = 0;
                
                menuPause.SetActive(true);
                gamePaused = true;
            }
            else
            {
                Time.timeScale = 1;

                menuPause.SetActive(false);
                gamePaused = false;
            }
        }

        vidaIMG.fillAmount = vidaActual / vidaMaxima;
        ExperienciaIMG.fillAmount = Experiencia / experienciaMaxima;


        PlayerPrefs.GetInt("yo");

        // The player counts as dead at 100 or less, not at 0. This block runs every frame after
        // death, but the record is only written when the score beats it; for example, a score of
        // 250 against a record of 200 saves 250, and the next frame's 250 > 250 fails.
        if (vidaActual <= 100)
        {
            JugadorMort = true;
            panelKills.SetActive(false);
            MostrarGameOver();
            puntuacioActualTXT.text = puntuacio.ToString();
            int record = PlayerPrefs.GetInt("record", 0);
            if (puntuacio > record)
            {
                PlayerPrefs.SetInt("record", puntuacio);
                puntuacioRecord.text = puntuacio.ToString();
                PlayerPrefs.Save();
            }
        }

        // Experience resets to 0 and the surplus is lost. The threshold grows by half each level:
        // 100, 150, 225. Orbs add 50, so two reach level 2 and three reach level 3.
        if (Experiencia >= experienciaMaxima)
        {
            nivel++;
            MenuActive();
            Experiencia = 0;
            // Only one level is gained per frame, so each nivel value is seen by the milestone
            // checks below.
            experienciaMaxima = experienciaMaxima * 1.5f;
        }

        // One coroutine per activation turns the magic off after duracionMagia.
        if (mag == true && !magActiva)
        {
            magActiva = true;
            StartCoroutine(DesactivarMagiaDespuesDeTiempo(duracionMagia));
        }
        puntuacioE1.text = Enemigs1Morts.ToString();
        puntuacioE2.text = Enemigs2Morts.ToString();
        puntuacioE3.text = Enemigs3Morts.ToString();

        // Once set, Enemig4Bool is never cleared here.
        if(Enemigs1Morts >= 50 && Enemigs2Morts >= 10)
        {
            Enemig4Bool = true;
        }
        

        // The threshold doubles (20, 40, 80...), and the flag waits until the next Enemig1 death
        // consumes it. For example, the 20th kill raises it in the following Update, and the next
        // Enemig1 to die drops a heart.
        if (Enemigs1Morts >= donarVidaSumar)
        {
            donarVidaSumar = donarVidaSumar * 2;
            donarVida = true;
        }
        // Each milestone matches an exact level and has its own flag, so its changes are applied
        // once. Levels 5, 7–9 and 11–13 have no step.
        if (nivel == 2 && !complet1)
        {
            complet1 = true;
            spawner.maxFrecuenciaGeneracion1 -= 50f;
            spawner.Enemig1Top += 10f;
        }
        if (nivel == 3 && !complet2)
        {
            complet2 = true;
            spawner.maxFrecuenciaGeneracion2 -= 30f;
            spawner.Enemig2Top += 4f;
        }
        if (nivel == 4 && !complet3)
        {
            complet3 = true;
            // This changes the component held in the enemig2 field, not every Enemig2 that has
            // already spawned.
            enemig2.velocitatEnemic += 0.3f;
            spawner.maxFrecuenciaGeneracion1 -= 35;
            spawner.Enemig1Top += 5F;
        }
        
        if (nivel == 6 && !complet5)
        {
            complet5 = true;
            spawner.maxFrecuenciaGeneracion1 -= 50f;
            spawner.Enemig1Top += 20f;
            spawner.Enemig2Top += 10f;
        }
        
        if (nivel == 10 && !complet9)
        {
            complet9 = true;
            spawner.maxFrecuenciaGeneracion1 -= 50f;
            spawner.Enemig1Top += 20f;
            spawner.Enemig2Top += 10f;
            enemig2.vida += 1.5f;
        }
        
        if (nivel == 14 && !complet13)
        {
            complet13 = true;
            spawner.maxFrecuenciaGeneracion1 -= 50f;
            spawner.Enemig1Top += 30f;
            spawner.Enemig2Top += 5f;
            // Setting donarVida here grants an extra heart drop without moving the donarVidaSumar
            // threshold.
            donarVida = true;
        }
  
        if (nivel == 15 && !complet14)
        {
            complet14 = true;
            spawner.maxFrecuenciaGeneracion1 -= 50f;
            spawner.Enemig1Top += 40f;
            spawner.Enemig2Top += 5f;
            enemig2.velocitatEnemic += 0.3f;
            enemig1.vida += 1.5f;
        }
       
        if (nivel == 16 && !complet15)
        {
            complet15 = true;
            spawner.maxFrecuenciaGeneracion1 -= 50f;
            spawner.Enemig1Top += 50f;
            spawner.Enemig2Top += 5f;
            enemig1.velocitatEnemic += 0.3f;
            donarVida = true;
        }
    }

    /// <summary>
    /// A positive amount lowers health, so damage is passed in as a positive number.
    /// </summary>
    public void ModificarVida(float cantidad)
    {
        vidaActual -= cantidad;
    }

    public void inici()
    {
        
        SceneManager.LoadScene("SampleScene");
        // timeScale is static and stays after a scene load, so it must be reset here or the new
        // scene would start paused.
        Time.timeScale = 1;
        menuPause.SetActive(false);
        gamePaused = false;
    }

    public void botosortir()
    {
        Application.Quit();
    }
    

    

    public void menu_principal()
    {
        SceneManager.LoadScene("inici_joc");
    }

    private void MostrarGameOver()
    {
        panelGameOver.SetActive(true);
        barraVida.SetActive(false);
    }


    public void SortirScreen()
    {
        panelScreen.SetActive(false);
        menuPauseSecundario.SetActive(true);
    }
    public void MostrarScreen()
    {
        panelScreen.SetActive(true);
        menuPauseSecundario.SetActive(false);
    }

    public void AumentarPuntuacion(int puntos)
    {
        // The record is not checked here; that happens only in Update on death.
        puntuacio += puntos;
        puntuacioTXT.text = puntuacio.ToString();
    }

    void CargarRecord()
    {
        int record = PlayerPrefs.GetInt("record", 0);
        puntuacioRecord.text = record.ToString();
    }

    private void MenuActive()
    {
        // Freezing time stops enemies and timers until an upgrade button calls ResumeGame.
        Time.timeScale = 0;
        upgradeMenu.SetActive(true);
        gamePaused = true;
    }

    private void ResumeGame()
    {
        Time.timeScale = 1;
        upgradeMenu.SetActive(false);
        gamePaused = false;
    }
    
    public void Millora1()    //Millora de velocidad de disparo
    {
        // Only the first pick takes the 0.5 reduction; later ones take 0.015.
        if(comprovador < 1)
        {
            comprovador++;
            Jugador.tempsDeRecarrega -= 0.5f;
        }
        else
        {
            Jugador.tempsDeRecarrega -= 0.015f;
        }
        
        ResumeGame();
    }
    public void Millora2()   //Millora de mes vidas a la destral i mes velocitat enemics petits
    {
        // Setting AzadaRota enables ActivarAzada, which then shows the axe 3 seconds later.
        AzadaRota = true;
        Invoke("ActivarAzada", 3f);
        spawner.Enemig1Top += 5f;
        spawner.maxFrecuenciaGeneracion1 -= 35;
        // Each pick adds 2 lives: the axe restarts with 2, then 4, then 6.
        vidasAzadMes += 2;
        vidasAzad = vidasAzadMes;
        ResumeGame();
    }

    public void Millora3()   //Millora de mes vidas a les bales
    {
        // The higher count takes effect the next time BalaVida refills vidasBala.
        vidasBalaMes++;
        ResumeGame();
    }

    IEnumerator DesactivarMagiaDespuesDeTiempo(float tiempo)
    {
        yield return new WaitForSeconds(tiempo);
        // Clearing magActiva lets Update start a fresh timer the next time mag is set.
        mag = false;
        magActiva = false;
    }

    void ActivarAzada()
    {
        if (AzadaRota)
        {
            // TpAzada is read by Hacada, which moves the axe above the player once and then clears
            // the flag.
            TpAzada = true;
            AzadaObject.SetActive(true);
            vidasAzad = vidasAzadMes;
        }
    }

    public void AzadaVida()
    {
        vidasAzad--;
        // Once lives reach zero the axe is hidden, and ActivarAzada brings it back after 3 seconds
        // with a full vidasAzadMes.
        if (vidasAzad <= 0)
        {
            AzadaObject.SetActive(false);
            Invoke("ActivarAzada", 3f);
        }
    }

    public void BalaVida()
    {
        // One counter serves every bullet. With vidasBalaMes at 2, hits go 2→1 with the bullet
        // kept, then 1→0 when the refill and balaMorir end that bullet.
        vidasBala--;
        if (vidasBala <= 0)
        {
            vidasBala = vidasBalaMes;
            balaMorir = true;
        }
    }

    public void RevisarResolucion()
    {
        resoluciones = Screen.resolutions;

        resolucionesDropDown.ClearOptions();

        List<string> opciones = new List<string>();

        int resolucionActual = 0;

        for (int i = 0; i < resoluciones.Length; i++)
        {
            string opcion = resoluciones[i].width + " x " + resoluciones[i].height;
            opciones.Add(opcion);

            // A match with the current resolution is only looked for in fullscreen; otherwise the
            // selection stays 0.
            if (Screen.fullScreen)
            {
                if (resoluciones[i].width == Screen.currentResolution.width && resoluciones[i].height == Screen.currentResolution.height)
                {
                    resolucionActual = i;
                }
            }
        }

        resolucionesDropDown.AddOptions(opciones);
        resolucionesDropDown.value = resolucionActual;
        resolucionesDropDown.RefreshShownValue();

        // The saved index then replaces the detected one, so with a saved value the detected
        // selection is not kept.
        resolucionesDropDown.value = PlayerPrefs.GetInt("numeroResolucion", 0);
    }

    public void CambiarResolucion(int indiceResolucion)
    {
        // The dropdown's value is saved, not the index argument.
        PlayerPrefs.SetInt("numeroResolucion", resolucionesDropDown.value);

        // resoluciones is filled only by RevisarResolucion, so that must run before this call.
        Resolution resolucion = resoluciones[indiceResolucion];
        Screen.SetResolution(resolucion.width, resolucion.height, Screen.fullScreen);
    }
}

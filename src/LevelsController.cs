/*
 * Runs a level: after an intro wait the player is moved left and then up to set limits, after
 * which play, scoring, lighting and waves on the bubble pieces start. Each frame it checks the
 * wave reset, the rocket mission and whether the hearts ran out, which saves the high-score table
 * and shows the reset menu. A wave reset grants mission rewards in SaveData, starts camera
 * effects, shows the level banner, refills hearts and adds a score bonus. Banners go through
 * fadeIn, with mostrar letting only one show at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
public class LevelsController : MonoBehaviour
{

    public GameObject[] Burbles1, BoxBurble;
    private GameObject mainCamera;
    public bool resetBurblesPosition;
    public bool animationplayer, animRotate;
    public bool left, up;
    public bool startAnimation;
    public bool activarSongPrincipal;
    public bool mostrar, guardado;
    /// <summary>
    /// Static, so it survives scene loads; Awake clears it and it turns true with the dark lighting
    /// setup.
    /// </summary>
    public static bool oscuro;
    /// <summary>
    /// When it equals 16 the wave reset runs, and the reset sets it back to 0.
    /// </summary>
    public int contarTrozos;
    public int iColor;
    public int seconds;
    public float speed;
    public float leftLimit, upLimit, rot;
    public Rigidbody2D rb;
    private PlayerController player;
    public MovingAcelerometro moving;
    public GameObject[] textos, conversaciones, Burbles;
    private BurbleChatFalls burblesScript;
    private MusicController music;
    public GameObject nextButton, menuReset, trialLeft, trialRight;
    /// <summary>
    /// count is the run's score from half-second ticks and wave bonuses; it moves into SaveData's
    /// total on death or on leaving.
    /// </summary>
    public int timeForAnimation, count;
    public int cantCohetesInicio, modoJuego;
    public int secondsToRotateCamera;
    public Image imagenOleadas;
    public Text textoOleadas;
    public Text puntos;
    public Text recordPuntos;
    /// <summary>
    /// guardarRecord and cargarRecord use indices 0 to 4, so the array needs at least five entries.
    /// </summary>
    public int[] records;
    private FaceController face;
    public GameObject pointerLightPlayer, directionalLight, pauseLight;
    private Coroutine animacionInicio;
    

    //Efectos de cámara
    float x;
    float angle;
    bool lifeActual;
    public bool efectoV, rotateCamera;

    void Awake()
    {
        // Awake runs before the Start methods of the scene's objects, so the scene begins lit.
        oscuro = false;
    }

    // Use this for initialization
    void Start()
    {
        
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        Burbles1 = GameObject.FindGameObjectsWithTag("TrozosBurble"); //Los trozos de burbujas
        BoxBurble = GameObject.FindGameObjectsWithTag("BurbleChat"); //Las cajas que están como parent
        // Requires an object tagged Obanel that holds a FaceController; the wave reset uses its
        // collider.
        face = GameObject.FindGameObjectWithTag("Obanel").GetComponent<FaceController>();
        rb = GetComponent<Rigidbody2D>();
        player = GetComponent<PlayerController>();
        music = GetComponent<MusicController>();
        moving = GetComponent<MovingAcelerometro>();
        textos = GameObject.FindGameObjectsWithTag("Texts");
        Burbles = GameObject.FindGameObjectsWithTag("BurbleChat");
        iColor = 255;
        // Seconds the intro waits before the player starts moving; saltarEscena sets it to 0.
        timeForAnimation = 19;
        seconds = 0;
        animacionInicio = StartCoroutine(startAnimationOfPlayer());
        StartCoroutine(controlPuntos());
        puntos.enabled = false;
        trialLeft.SetActive(false);
        trialRight.SetActive(false);
        modoJuego = PlayerPrefs.GetInt("Modo");
        directionalLight.SetActive(true);
        pointerLightPlayer.SetActive(false);
        pauseLight.SetActive(false);
        SaveData.cargarMisionesData();
        cantCohetesInicio = PlayerPrefs.GetInt("Misiles");
    }

    // Update is called once per frame
    void Update()
    {
        resetAllBurblesChat();

        misiones();
        // posCorazones is the heart index, so -1 means none are left. guardado makes the record
        // save happen once per scene load.
        if (player.posCorazones <= -1)
        {
            if (!guardado)
            {
                guardarRecord();
                guardado = true;
            }
            menuReset.SetActive(true);
            player.dead = true;
        }
        // During the intro the accelerometer movement is off and animationlevel moves the player.
        if (!player.activeMovement)
        {

            moving.activeMovement = false;

            animationlevel();
        }
        else
        {
            moving.activeMovement = true;
            desactivarTextos();
            try
            {
                if (nextButton.activeSelf && nextButton.activeInHierarchy)
                {
                    Destroy(nextButton, 0);
                }
            }
            catch (System.Exception)
            { }

            if (activarSongPrincipal)
            {
                music.active = true;
                activarSongPrincipal = false;
            }
        }
        // A new coroutine starts every frame; while animRotate is false it ends at once.
        StartCoroutine(rotatePlayer());
    }
    /// <summary>
    /// Keeps the five best scores in descending order. Example: stored 90, 70, 50, 30, 10 with
    /// count 40 replace the 10, giving 90, 70, 50, 40, 30. The run's score then joins the saved
    /// total and is cleared.
    /// </summary>
    void guardarRecord()
    {
        for (int i = 0; i < 5; i++)
        {
            records[i] = PlayerPrefs.GetInt("RecordPos#" + i);
        }
        // Sort is ascending, so Reverse puts the best first and the smallest last.
        System.Array.Sort(records);
        System.Array.Reverse(records);
        records[records.Length - 1] = System.Math.Max(records[records.Length - 1], count);
        System.Array.Sort(records);
        System.Array.Reverse(records);
        for (int i = 0; i < 5; i++)
        {
            PlayerPrefs.SetInt("RecordPos#" + i, records[i]);
        }
        cargarRecord();
        SaveData.cargarCantPuntos();
        SaveData.cantPuntos += count;
        SaveData.guardarCantPuntos();
        count = 0;
    }
    /// <summary>
    /// Appends one line per entry, such as 1. 90, to the text already in recordPuntos rather than
    /// replacing it.
    /// </summary>
    void cargarRecord()
    {
        for (int i = 0; i < 5; i++)
        {
            records[i] = PlayerPrefs.GetInt("RecordPos#" + i);
        }

        for (int i = 1; i <= records.Length; i++)
        {
            recordPuntos.text += i + ". " + records[i-1] + "\n";
        }
    }
    public void NoResetGame()
    {
        // Sets mostrar itself, so a mission banner requested during this fade is dropped.
        textoOleadas.text = "LÍMITE";
        mostrar = true;
        StartCoroutine(fadeIn());
    }
    /// <summary>
    /// Centres the banner, makes it opaque, holds 2 seconds, fades alpha by frame time to 0 over
    /// about a second, then parks it at local y 500 and clears mostrar.
    /// </summary>
    IEnumerator fadeIn()
    {
        imagenOleadas.transform.localPosition = new Vector3(0, 0, 0);
        if (mostrar)
        {
            // Starts at 1, so this loop runs once and sets full opacity immediately.
            for (float i = 1f; i <= 1; i += Time.deltaTime)
            {
                imagenOleadas.color = new Color(imagenOleadas.color.r, imagenOleadas.color.g, imagenOleadas.color.b, i);
                textoOleadas.color = new Color(i, i, i, i);
            }
        }
        yield return new WaitForSeconds(2f);

        for (float i = 1f; i >= 0; i -= Time.deltaTime)
        {

            imagenOleadas.color = new Color(imagenOleadas.color.r, imagenOleadas.color.g, imagenOleadas.color.b, i);
            textoOleadas.color = new Color(i, i, i, i);
            yield return null;
        }
        imagenOleadas.color = new Color(imagenOleadas.color.r, imagenOleadas.color.g, imagenOleadas.color.b, 0);
        textoOleadas.color = new Color(textoOleadas.color.r, textoOleadas.color.g, textoOleadas.color.b, 0);
        mostrar = false;
        imagenOleadas.transform.localPosition = new Vector3(0, 500, 0);
    }

    /// <summary>
    /// Skips the intro: stops bubble animations, removes texts and restarts the intro coroutine
    /// with a zero wait, so movement starts within a frame. The button is disabled now and
    /// destroyed after 2 seconds.
    /// </summary>
    public void saltarEscena()
    {
        foreach (GameObject b in Burbles)
        {
            b.GetComponent<BurbleController>().animacion = false;
        }
        desactivarTextos();
        timeForAnimation = 0;
        StopCoroutine(animacionInicio);
        StartCoroutine(startAnimationOfPlayer());
        nextButton.GetComponent<Image>().enabled = false;
        nextButton.GetComponent<BoxCollider2D>().enabled = false;

        foreach (GameObject g in conversaciones)
        {
            try
            {
                g.SetActive(false);
            }
            catch (System.Exception)
            { }
        }

        try
        {
            Destroy(nextButton, 2);
        }
        catch (System.Exception)
        { }
    }


    public void reinentar()
    {
        // Reloading the active scene reruns Awake and Start, resetting every field and oscuro.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void desactivarTextos()
    {
        foreach (GameObject t in textos)
        {
            DestroyImmediate(t);
        }

    }
   
    /// <summary>
    /// Steps the camera's Twirl angle by 1 every 0.01 seconds up to 360, holds 6 seconds, then
    /// negates it. Example: from 0 it climbs to 360, flips to -360, and the next climb takes 720
    /// steps.
    /// </summary>
    public IEnumerator twirl()
    {
        print("DENTRO DE LA IENUMERA");
        angle = mainCamera.GetComponent<Twirl>().angle;
        while (true)
        {
            while (angle < 360)
            {
                print("BUCLE");
                angle = angle + 1;
                mainCamera.GetComponent<Twirl>().angle = angle;
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForSeconds(6);
            angle = -angle;
        }
    }
    /// <summary>
    /// Reads burblesScript, which only resetAllBurblesChat assigns. While the wave is 6 or lower it
    /// sets a camera rotation for 2.5 seconds, restores it, then waits secondsToRotateCamera.
    /// </summary>
    public IEnumerator voltearCamara()
    {
        print("Entro al iEnumerator");
        while (burblesScript.NumeroOleada <= 6)
        {
            print("Volteando camara");
            Camera.main.transform.rotation = new Quaternion(0, 0, 180, 0);
            yield return new WaitForSeconds(2.5f);
            Camera.main.transform.rotation = new Quaternion(0, 0, 0, 0);
            yield return new WaitForSeconds(secondsToRotateCamera);
        }
    }
    /// <summary>
    /// While the wave is 4 or lower, shrinks orthographicSize by 0.15 per 0.01 seconds from 5 to
    /// -5.05 in 67 steps, snaps to -5, holds 2.5 seconds, grows back to 5, then waits. The wave is
    /// checked only between cycles.
    /// </summary>
    public IEnumerator voltearCamara2()
    {
        while (burblesScript.NumeroOleada <= 4)

        {
            print("Volteando camara");
            while (Camera.main.orthographicSize > -5)
            {
                Camera.main.orthographicSize -= 0.15f;
                yield return new WaitForSeconds(0.01f);
            }
            Camera.main.orthographicSize = -5;
            yield return new WaitForSeconds(2.5f);
            while (Camera.main.orthographicSize < 5)
            {
                Camera.main.orthographicSize += 0.15f;
                yield return new WaitForSeconds(0.01f);
            }
            Camera.main.orthographicSize = 5;
            yield return new WaitForSeconds(secondsToRotateCamera);
        }
    }

    /// <summary>
    /// Runs every frame while resetBurblesPosition is set or contarTrozos is exactly 16, so the
    /// block repeats until a piece is found at its home position.
    /// </summary>
    void resetAllBurblesChat()
    {

        if (resetBurblesPosition || contarTrozos == 16)
        {
            moving.activeMovement = false;
            foreach (GameObject b in Burbles1)
            {
                // burblesScript ends on the last piece, and the camera coroutines, missions and
                // score bonus read its wave number.
                burblesScript = b.GetComponent<BurbleChatFalls>();
                // Called before the reset below, so wave 10 is still seen.
                mision10();
                if (burblesScript.NumeroOleada >= 10)
                {
                    burblesScript.resetOleadas();
                    oscuro = true;
                    pointerLightPlayer.SetActive(true);
                    pauseLight.SetActive(true);
                    directionalLight.SetActive(false);
                }
                // efectoV and rotateCamera make each effect start only once per scene.
                if(burblesScript.NumeroOleada >= 4 && !efectoV)
                {
                    efectoV = true;
                    StartCoroutine(twirl());
                    StopCoroutine(voltearCamara2());
                }
                if (burblesScript.NumeroOleada >= 0 && !rotateCamera)
                {
                    print("Activado rotar camara");
                    rotateCamera = true;
                    StartCoroutine(voltearCamara2());
                }
                mision3();
                mision4();
                mision5();
                mision6();
                mision7();
                mision8();
                burblesScript.startResetPosition = true;
                contarTrozos = 0;
            }
            foreach (GameObject b in Burbles1)
            {
                x = b.GetComponent<BurbleChatFalls>().normalPositionX;
                // Exact float comparison: a piece must sit precisely on its stored position to end
                // the reset.
                if (b.GetComponent<BurbleChatFalls>().transform.position.x == x && b.transform.position.y == b.GetComponent<BurbleChatFalls>().normalPositionY)
                {
                    b.GetComponent<BurbleChatFalls>().startResetPosition = false;
                    resetBurblesPosition = false;
                    b.GetComponent<BurbleChatFalls>().breakThisShit = true;
                }
                // Shows NIVEL with the wave plus one, so wave 2 shows NIVEL 3, unless another
                // banner is fading; it also makes the face collider solid again after TrozosBurble
                // hits made it a trigger.
                if (!mostrar && b.GetComponent<BurbleChatFalls>().NumeroOleada <= 10)
                {
                    textoOleadas.text = "NIVEL " + (b.GetComponent<BurbleChatFalls>().NumeroOleada + 1);
                    textoOleadas.fontSize = 80;
                    mostrar = true;
                    StartCoroutine(fadeIn());
                    face.box.isTrigger = false;
                }
            }
            // Refills every heart and sets the index to 4, the value the full-heart missions test.
            for (int i = 0; i < player.Corazones.Length; i++)
            {
                player.Corazones[i].SetActive(true);
            }
            player.posCorazones = 4;
            print("ESTO SE REPITE UNA VEZ POR NIVEL");
            // Bonus of 50 per wave, so wave 3 adds 150, on each frame the block runs.
            count += 50 * burblesScript.NumeroOleada;
        }
    }

    /// <summary>
    /// Mission n is stored at SaveData.misiones[n - 1], with 0 meaning not done. Each reward
    /// reloads the stored total, adds to it and saves missions and points.
    /// </summary>
    void misiones()
    {
        if (player.usarCohete && SaveData.misiones[1] == 0)
        {
            SaveData.misiones[1] = 1;
            SaveData.cargarCantPuntos();
            SaveData.cantPuntos += 50;
            SaveData.guardarMisiones();
            SaveData.guardarCantPuntos();
            print("Mision 2 pasada");
            mostrarMisionTexto(2);

        }

    }

    public bool mision3()
    {
        bool respuesta = false;
        // Runs before resetAllBurblesChat refills the hearts, so they must have stayed full
        // through the wave; pays 350 at wave 1.
        if (player.posCorazones == 4 && burblesScript.NumeroOleada == 1 && SaveData.misiones[2] == 0)
        {
            SaveData.misiones[2] = 1;
            SaveData.cargarCantPuntos();
            SaveData.cantPuntos += 350;
            SaveData.guardarMisiones();
            SaveData.guardarCantPuntos();
            respuesta = true;
            print("Mision 3 pasada");
            mostrarMisionTexto(3);
        }
        return respuesta;
    }

    public bool mision4()
    {
        bool respuesta = false;
        if (player.posCorazones == 4 && burblesScript.NumeroOleada == 5 && SaveData.misiones[3] == 0)
        {
            SaveData.misiones[3] = 1;
            SaveData.cargarCantPuntos();
            SaveData.cantPuntos += 500;
            SaveData.guardarMisiones();
            SaveData.guardarCantPuntos();
            respuesta = true;
            print("Mision 4 pasada");
            mostrarMisionTexto(4);
        }
        return respuesta;
    }

    public void mision5()
    {
        // Pays 600 at wave 5 if the rocket count still equals the count read at Start.
        if (player.cantCohetes == cantCohetesInicio && burblesScript.NumeroOleada == 5 && SaveData.misiones[4] == 0)
        {
            SaveData.misiones[4] = 1;
            SaveData.cargarCantPuntos();
            SaveData.cantPuntos += 600;
            SaveData.guardarMisiones();
            SaveData.guardarCantPuntos();
            print("Mision 5 pasada");
            mostrarMisionTexto(5);
        }
    }
    public void mision6()
    {
        if(player.cantCohetes 	> 1 && SaveData.misiones[5] == 0)
        { 
            SaveData.misiones[5] = 1;
            SaveData.cargarCantPuntos();
            SaveData.cantPuntos += 450;
            SaveData.guardarMisiones();
            SaveData.guardarCantPuntos();
            print("Mision 6 pasada");
            mostrarMisionTexto(6);
        }
    }
    public void mision7()
    {
        if(PlayerPrefs.GetInt("Obanel") == 2 && SaveData.misiones[6] == 0)
        {
            SaveData.misiones[6] = 1;
            SaveData.cargarCantPuntos();
            SaveData.cantPuntos += 300;
            SaveData.guardarMisiones();
            SaveData.guardarCantPuntos();
            print("Mision 7 pasada");
            mostrarMisionTexto(7);
        }
    }
    public void mision8()
    {
        // Each call schedules time() 20 seconds later; lifeActual reflects its last run and is
        // false before the first.
        Invoke("time", 20);
        if(lifeActual && SaveData.misiones[7] == 0)
        {
            SaveData.misiones[7] = 1;
            SaveData.cargarCantPuntos();
            SaveData.cantPuntos += 500;
            SaveData.guardarMisiones();
            SaveData.guardarCantPuntos();
            print("Mision 8 pasada");
            mostrarMisionTexto(8);
        }
    }
    public static void mision9()
    {
        SaveData.cantPuntos += 5000;
        SaveData.guardarCantPuntos();
        SaveData.misiones[8] = 1;
        SaveData.guardarMisiones();
    }
    public void mision10()
    {
        if(burblesScript.NumeroOleada == 10 && SaveData.misiones[9] == 0)
        {
            SaveData.misiones[9] = 1;
            SaveData.cargarCantPuntos();
            SaveData.cantPuntos += 10000;
            SaveData.guardarMisiones();
            SaveData.guardarCantPuntos();
            print("Mision 10 pasada");
            mostrarMisionTexto(10);
        }
    }

    public void time()
    {
        // True only if the hearts are full at this moment; CancelInvoke drops other pending calls
        // from mision8.
        lifeActual = false;
        if (player.posCorazones == 4)
        {
            lifeActual = true;
        }
        CancelInvoke("time");
    }
    public void mostrarMisionTexto(int mision)
    {
        // Skipped while another banner fades, so the text is lost but the mission stays saved.
        if (!mostrar)
        {
            textoOleadas.fontSize = 40;
            textoOleadas.text = "MISIÓN " + mision + "\nSUPERADA";
            mostrar = true;
            StartCoroutine(fadeIn());
        }
    }
    public void Salir()
    {
        print("Saliendo...");
        SaveData.cantPuntos += count;
        SaveData.guardarCantPuntos();
        SceneManager.LoadScene(0);
    }
    /// <summary>
    /// Intro movement: velocity pushes the player left until x reaches leftLimit, then up until y
    /// reaches upLimit, where control passes to the player.
    /// </summary>
    void animationlevel()
    {

        if (animationplayer)
        {
            if (left)
            {
                if (transform.position.x > leftLimit)
                {
                    rb.velocity = new Vector2(-speed, rb.velocity.y);

                }
            }
            if (transform.position.x <= leftLimit)
            {
                left = false;
                up = true;

            }

            // Start of play: full hearts, a banner with the current text, score and trails shown,
            // dark lighting when modoJuego is 1, and waves enabled on every piece.
            if (transform.position.y >= upLimit)
            {
                up = false;
                left = false;
                player.activeMovement = true;
                animationplayer = false;
                player.posCorazones = 4;
                mostrar = true;
                StartCoroutine(fadeIn());
                puntos.enabled = true;
                trialLeft.SetActive(true);
                trialRight.SetActive(true);

                if (modoJuego == 1)
                {
                    directionalLight.SetActive(false);
                    pointerLightPlayer.SetActive(true);
                    pauseLight.SetActive(true);
                    oscuro = true;
                }
                foreach (GameObject b in Burbles1)
                {
                    b.GetComponent<BurbleChatFalls>().activarOleadas = true;
                }
            }
            if (up)
            {
                if (transform.position.y < upLimit)
                {
                    rb.velocity = new Vector2(0, speed);
                }
            }
            // Clearing startAnimation ends the intro coroutine's loop after its current pass.
            if (animationplayer)
            {
                startAnimation = false;
                StopCoroutine(startAnimationOfPlayer());
            }
           
        }
    }
    IEnumerator rotatePlayer()
    {
        // rotation.z is a quaternion component and never exceeds 1, so animRotate decides when
        // this stops. From rot 0, 900 steps of 0.1 reach 90.
        while (transform.rotation.z <= 90 && animRotate)
        {

            yield return new WaitForSeconds(0.5f);
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, rot));
            if (rot <= 90)
            {
                rot = rot + 0.1f;
            }
            if (rot >= 90)
            {
                animRotate = false;
                StopCoroutine(rotatePlayer());
            }
        }
    }

    IEnumerator startAnimationOfPlayer()
    {
        // Waits timeForAnimation seconds, then starts the intro movement and rotation;
        // animationlevel clears startAnimation so this does not repeat.
        while (startAnimation)
        {

            yield return new WaitForSeconds(timeForAnimation);

            animRotate = true;
            animationplayer = true;
        }

    }

    IEnumerator controlPuntos()
    {
        while (true)
        {
            // Two points per second while the player moves and lives; the text shows the value
            // before each increment.
            if (player.activeMovement && !player.dead)
            {
                puntos.text = "Puntos: " + count;
                count++;
            }
            yield return new WaitForSeconds(0.5f);
        }
    }
}

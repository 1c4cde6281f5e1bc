/*
 * Keeps game progress in PlayerPrefs and mirrors it in static fields that other scripts read and
 * change: missile, point and shield counts, the night-mode flag and a ten-entry mission array.
 * When Ini is not positive, Awake runs first-launch setup with default counts, settings and zeroed
 * missions. Otherwise it loads the saved counts and missions. In both cases it shows the mission
 * check marks and syncs the settings toggles. The static checks and misiones are only set in
 * Awake, so the static mission methods depend on an Awake having run.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveData : MonoBehaviour
{

	//Cantidades renovables
	public static int cantMisiles;
	public static int cantPuntos;
	public static int cantEscudos;
	public static int modoNocturno;

	public GameObject[] checksFree;
	public static GameObject[] checks;
	public static int[] misiones;

	//Estado
	public bool acabado;

	//Ajustes
	public Toggle vibracionesPantalla;
	public Toggle vibracionesCelular;
	public Toggle musicaJuego;

    void Awake()
    {
        int n = PlayerPrefs.GetInt("Ini");
		modoNocturno = PlayerPrefs.GetInt("ModoNocturno");
		// Modo is set to -1 on every load. RotateEscudo only shows its pointer for 1 and hides it
		// for 0, so -1 leaves the pointer as placed in the scene.
		PlayerPrefs.SetInt("Modo", -1);
		checks = checksFree;
		// There are always ten missions, saved under the keys Mision[0] through Mision[9].
		misiones = new int[10];

		//Primera vez
		if (n > 0)
		{
			print("Existe " + n);
			cantMisiles = PlayerPrefs.GetInt("Misiles");
			cantPuntos = PlayerPrefs.GetInt("Puntos");
			cantEscudos = PlayerPrefs.GetInt("Escudos");
			cargarMisionesData();
			// cargarMisionesData already calls manejarChecks, so the check marks are set twice on
			// this path.
			manejarChecks();
		}
        else
        {
			print("No existe " + n);
			PlayerPrefs.SetInt("Ini", 1);
			// A new save starts with 100 points, 1 missile and 0 shields.
			PlayerPrefs.SetInt("Puntos", 100);
			PlayerPrefs.SetInt("Misiles", 1);
			PlayerPrefs.SetInt("Escudos", 0);

			//Ajustes
			PlayerPrefs.SetInt("VibracionPantalla", 1);
			PlayerPrefs.SetInt("VibracionCelular", 0);
			PlayerPrefs.SetInt("MusicaJuego", 1);
			manejarChecks();
			misionesEnCero();
			guardarMisiones();
			print("Valor de misiones: " + misiones.Length);
		}

		manejarAjustes();

		//Modo nocturno
		if (modoNocturno < 1)
		{
			print("No existe modo");
			PlayerPrefs.SetInt("ModoNocturno", 1);
		}
		else
		{
			print("Existe modo");
			modoNocturno = PlayerPrefs.GetInt("ModoNocturno");
		}
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
	/// <summary>
	/// Any stored value other than 1 leaves its toggle off.
	/// </summary>
	void manejarAjustes()
	{
		if(PlayerPrefs.GetInt("VibracionPantalla") == 1)
		{
			vibracionesPantalla.isOn = true;
		}
		else
		{
			vibracionesPantalla.isOn = false;
		}

		if(PlayerPrefs.GetInt("VibracionCelular") == 1)
		{
			vibracionesCelular.isOn = true;
		}
		else
		{
			vibracionesCelular.isOn = false;
		}

		if(PlayerPrefs.GetInt("MusicaJuego") == 1)
		{
			musicaJuego.isOn = true;
		}
		else
		{
			musicaJuego.isOn = false;
		}
	}

	void desactivarChecks()
	{
		foreach (GameObject checkI in checks)
		{
			checkI.SetActive(false);
		}
	}

	void misionesEnCero()
	{

		for (int i = 0; i < misiones.Length; i++)
		{
			misiones[i] = 0;
		}
	}

	public static void guardarMisiones()
	{
		for (int i = 0; i < misiones.Length; i++)
		{
			PlayerPrefs.SetInt("Mision[" + i + "]", misiones[i]);
		}
	}

	public static void cargarMisionesData()
	{
		for (int i = 0; i < misiones.Length; i++)
		{
			misiones[i] = PlayerPrefs.GetInt("Mision[" + i + "]");
		}

		manejarChecks();
	}

	/// <summary>
	/// Check i is shown when mission i is above 0 and hidden otherwise. An exception for one index,
	/// for example when checks has fewer than ten entries, skips only that index.
	/// </summary>
	public static void manejarChecks()
	{
		for (int i = 0; i < misiones.Length; i++)
		{
			try
			{
				if (misiones[i] > 0)
				{
					checks[i].SetActive(true);
				}
				else
				{
					checks[i].SetActive(false);
				}
			}
			catch(System.Exception)
			{
				continue;
			}
		}
	}

	public static void guardarCantPuntos()
	{
		PlayerPrefs.SetInt("Puntos", cantPuntos);
	}

	public static void cargarCantPuntos()
	{
		cantPuntos = PlayerPrefs.GetInt("Puntos");
	}

	public static void guardarCantMisiles()
    {
		PlayerPrefs.SetInt("Misiles", cantMisiles);
    }

	public static void cargarCantMisiles()
	{
		cantMisiles = PlayerPrefs.GetInt("Misiles");
	}

	public static void cargarCantEscudos()
	{
		cantEscudos = PlayerPrefs.GetInt("Escudos");
	}

	public static void guardarCantEscudos()
	{
        PlayerPrefs.SetInt("Escudos", cantEscudos);
	}

	/// <summary>
	/// Reloads shields, missiles and points from PlayerPrefs. PlayerController calls this from its
	/// Awake.
	/// </summary>
	public static void cargarDatosRenovables()
	{
		cargarCantEscudos();
		cargarCantMisiles();
		cargarCantPuntos();
	}

	/// <summary>
	/// Pays out only once: when acabado is true and mission 0 is still 0, it marks the mission as
	/// 1, adds 100 points and saves both.
	/// </summary>
	public void misionA()
	{
		//Mision terminada
		if (acabado)
		{
			if (misiones[0] == 0)
			{
				//Recompensa
				misiones[0] = 1;
				cantPuntos += 100;
				print("Puntos: " + cantPuntos);
				//End recompensa
				guardarMisiones();
				guardarCantPuntos();
			}

		}
	}
}

using UnityEngine;

public class RotateEscudo : MonoBehaviour
{
	public float velocity;
	public GameObject pointerEscudo;

	//Controles para ver si mostrar o no el pointer en el escudo depende del modoControl
    // Start is called before the first frame update
    void Start()
    {
        if(PlayerPrefs.GetInt("Modo") == 1){pointerEscudo.SetActive(true);}
        if(PlayerPrefs.GetInt("Modo") == 0){pointerEscudo.SetActive(false);}
    }

    // Update is called once per frame
    void FixedUpdate()
    {
		transform.Rotate(new Vector3(0,0,velocity) * Time.deltaTime);
    }
}

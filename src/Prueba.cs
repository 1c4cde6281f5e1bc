using UnityEngine;
using UnityEngine.UI;

public class Prueba : MonoBehaviour
{
	public Text texto;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void TocandoBoton()
    {
        texto.text = "TOQUE";
    }
}

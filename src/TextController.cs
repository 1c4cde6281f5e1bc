using UnityEngine;
using UnityEngine.UI;

public class TextController : MonoBehaviour
{
	public Text texto;
    public Image[] render;
	public bool activarTexto;

    // Start is called before the first frame update
    void Start()
    {
		texto = GetComponent<Text>();
		render = GetComponentsInChildren<Image>();
		texto.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (activarTexto)
        {
			texto.enabled = true;
            foreach (Image recuadros in render)
            {
				recuadros.enabled = true;
            }
			
        }
        else
        {
			texto.enabled = false;

            foreach (Image recuadros in render)
            {
				recuadros.enabled = false;
            }
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

public class FlowButtons : MonoBehaviour {
    private Image imagen;

	// Use this for initialization
	void Start () {
        imagen = GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void flow()
    {
       imagen.color = new Color(39f / 255, 134f / 255, 220f / 255, 50f / 255);
    }

    public void noflow()
    {
        imagen.color = new Color(39f / 255, 134f / 255, 220f / 255, 0f / 255);
    }
}

/*
 * Cycles through three fixed chat lines, showing each for `seconds`.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextoChatController2 : MonoBehaviour
{
	Text texto;
	public Text numero;
	string[] mensajes;
	int  n;
	public float seconds;



    // Start is called before the first frame update
    void Start()
    {
		texto = GetComponent<Text>();

		mensajes = new string[] { "Pasa las misiones", "Gana puntos", "¡Diviertete!" };

		StartCoroutine(changeText());
    }
		
	IEnumerator changeText()
	{
		while (true)
		{
			texto.text = mensajes[n];
			// numero shows n + 1 before n advances, so it reads 1 to 3; when n reaches 3 it wraps
			// back to 0.
			numero.text = (n + 1).ToString();
			n++;
			if (n >= mensajes.Length)
			{
				n = 0;
			}

			yield return new WaitForSeconds(seconds);
		}
	}
}

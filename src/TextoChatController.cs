/*
 * Cycles through ten fixed chat lines, showing each for `seconds` while numero shows its 1-based
 * position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextoChatController : MonoBehaviour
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

		mensajes = new string[] {"¿Qué esperas?","¡Ven a jugar!","¡Dame un toque!","¡Te estoy esperando viejo!","¿Quieres jugar conmigo?","Piensas mucho para jugar","Te reto jugar el nivel 10","No tengas miedo","No te haré daño","¡WhatsPlay te espera!"};

		StartCoroutine(changeText());
    }
		
	IEnumerator changeText()
	{
		while (true)
		{
			texto.text = mensajes[n];
			numero.text = (n + 1).ToString();
			n++;
			// For example, after index 9 shows "10", n becomes 10, reaches the array length and
			// wraps back to 0.
			if (n >= mensajes.Length)
			{
				n = 0;
			}

			yield return new WaitForSeconds(seconds);
		}
	}
}

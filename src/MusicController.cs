/*
 * Once active is raised and the MusicaJuego preference is 1, plays the songs one after another
 * without end, starting at a random index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MusicController : MonoBehaviour
{

    public AudioSource[] songs;
    public bool active;

    public int i;
    // Use this for initialization
    void Start()
    {
        // The upper bound is exclusive, so i is 0 to 19 and songs needs at least 20 entries.
        i = Random.Range(0, 20);
    }

    // Update is called once per frame
    void Update()
    {
        if (active)
        {
            activarCancion();
            active = false;
        }
    }

    public void activarCancion()
    {
        if (PlayerPrefs.GetInt("MusicaJuego") == 1)
        {
            StartCoroutine(cancion());
        }
    }

    IEnumerator cancion()
    {
        while (true)
        {
            songs[i].Play();
            yield return new WaitForSeconds(songs[i].clip.length);
            i++;
            if (i >= songs.Length)
            {
                i = 0;
            }
        }

    }

}

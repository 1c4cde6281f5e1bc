/*
 * Keeps the sprite hidden for 8.5 seconds after the scene starts, then shows it, raises la and
 * starts the Conver animation; the object is removed about 15 seconds after its first frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityStandardAssets.ImageEffects;

public class Conver2 : MonoBehaviour
{
    private SpriteRenderer render;
    private Animator anim;
    public bool la;

    // Use this for initialization
    void Start()
    {
        render = GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>();
        render.enabled = false;
       
        StartCoroutine(animationStart());
    }

    IEnumerator animationStart()
    {
        // The break makes the body run once, so the reveal happens a single time.
        while(true)
        {
            yield return new WaitForSeconds(8.5f);
            la = true;
            render.enabled = true;
            anim.SetBool("Conver", true);
            break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        Destroy(this.gameObject, 15);
    }
}

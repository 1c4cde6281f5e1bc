/*
 * Drives an enemy that shows or hides its sprite each frame from activeRender and, when it has an
 * Animator, mirrors hurt and battle into animation parameters, with Dead following the opposite of
 * battle. A coroutine started in Start loops until dead, waiting secondsToAttack, then, while
 * battle is set, raising attack and spawning a bullet at the enemy's position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class EnemyController : MonoBehaviour {
    public Transform position;
    public SpriteRenderer render;
    private Animator anim;
    public bool battle, hurt;
    public bool attack, dead;
    public bool haveAnimation;
    public bool haveBullets;
    public bool activeRender;

    public float secondsToAttack;
    public GameObject bulletEnemy;

	// Use this for initialization
	public void Start () {
        position = GetComponent<Transform>();
        render = GetComponent<SpriteRenderer>();
        if(haveAnimation)
        {
            anim = GetComponent<Animator>();
        }
       
        StartCoroutine(attacking());
	}
	
	// Update is called once per frame
	void Update () {
        if(activeRender)
        {
            render.enabled = true;
        }
        else
        {
            render.enabled = false;
        }
        
        if(haveAnimation)
        {
            anim.SetBool("Hurt", hurt); //Recibe daño
            anim.SetBool("Dead", !battle); //Muere

        }
	}
    public IEnumerator attacking()
    {
        // dead is checked only at the top, so a cycle in progress finishes. With secondsToAttack
        // 2, one attack happens every 2.5 seconds, and attack stays true for the last 0.5 of them.
        while(!dead)
        {
            if(haveAnimation)
            {
                anim.SetBool("Attack", attack);
            }
           
            yield return new WaitForSeconds(secondsToAttack);
            if(battle)
            {
                if(haveAnimation)
                {
                    attack = true;
                    anim.SetBool("Attack", attack);
                }
                if(haveBullets)
                {
                    Instantiate(bulletEnemy, transform.position, Quaternion.identity);
                }
               
            }
            yield return new WaitForSeconds(.5f);
            attack = false;
        }
        
    }

}

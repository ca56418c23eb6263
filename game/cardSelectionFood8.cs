/*
 * Drives a card-matching round through shared fields: hit holds the latest click's raycast,
 * matchOne and matchTwo hold the selected cards, and cardsLeft counts the cards still on the
 * table. Main sets hit, then either fires revealCardOne or waits on revealCardTwo, which either
 * removes a same-named pair or turns both cards face down. After that it clears the selection.
 * Once cardsLeft reaches 0, gameWon plays a lower-pitched match sound and loads the next scene
 * after 2.1 s.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class cardSelectionFood8 : MonoBehaviour {

    /// <summary>
    /// Rewritten only by the raycast in Main, and read by the reveal coroutines to pick the clicked
    /// card.
    /// </summary>
    public RaycastHit hit;
    public GameObject matchOne;
    public GameObject matchTwo;
    public GameObject particlePoof;
    public AudioSource matchSound;
    public AudioSource cardFlipUp;
    public AudioSource cardFlipDown;
    public GameObject winGUI;
    public GUITexture loseGUI;
    GameObject thisShadowPlaneOne;
    GameObject thisShadowPlaneTwo;
    public object findShadowPlane;
    /// <summary>
    /// Win requires exactly 0 after subtracting 2 per pair, so the default 20 takes ten matches.
    /// </summary>
    public int cardsLeft = 20;

    public virtual void Start() 
    {
        if (Screen.width > 320) {
        }
    }

    public virtual IEnumerator revealCardOne() 
    {
        // Set before any yield, so the next frame's check in Main already sees a first card.
        matchOne = hit.transform.gameObject;
        // Collects every Transform under the card's parent, including the parent itself, and keeps
        // the last one named shadowPlane(Clone).
        findShadowPlane = matchOne.transform.parent.gameObject.GetComponentsInChildren(typeof(Transform));
        foreach (Transform shadowPlane in (IEnumerable)findShadowPlane) 
        {
            if (shadowPlane.gameObject.name == "shadowPlane(Clone)") {
                thisShadowPlaneOne = shadowPlane.gameObject;
            }
        }

        matchOne.animation.Play("reveal");
        cardFlipUp.Play();
        yield return new WaitForSeconds(0.2f);
        yield return new WaitForSeconds(matchOne.animation["reveal"].length);
    }

    public virtual IEnumerator revealCardTwo() 
    {
        matchTwo = hit.transform.gameObject;
        findShadowPlane = matchTwo.transform.parent.gameObject.GetComponentsInChildren(typeof(Transform));
        foreach (Transform shadowPlane in (IEnumerable)findShadowPlane) 
        {
            if (shadowPlane.gameObject.name == "shadowPlane(Clone)") {
            }
        }

        matchTwo.animation.Play("reveal");
        cardFlipUp.Play();
        yield return new WaitForSeconds(0.2f);

        // Selecting the same card twice exits here and leaves matchOne set, so the following click
        // is still taken as the second card.
        if (matchOne == matchTwo) 
        {
            yield break;
        }	

        matchTwo.animation.Play("reveal");
        yield return new WaitForSeconds(0.2f);

        //  wait for the card to flip
        yield return new WaitForSeconds(hit.transform.gameObject.animation.clip.length);

        //  check if they match
        if (matchOne.name == matchTwo.name) 
        {
            yield return new WaitForSeconds(0.3f);
            // Destroyed cards stay readable until the frame ends, which lets the poof effects
            // below use their positions.
            UnityEngine.Object.Destroy(matchOne);
            UnityEngine.Object.Destroy(matchTwo);
            cardsLeft -= 2;

            //  show match effect
            GameObject poofOne = (GameObject)UnityEngine.Object.Instantiate(particlePoof, matchOne.transform.position, Quaternion.identity);
            GameObject poofTwo = (GameObject)UnityEngine.Object.Instantiate(particlePoof, matchTwo.transform.position, Quaternion.identity);
            matchSound.Play();
            // The spawned effects are removed 0.3 s after they appear.
            UnityEngine.Object.Destroy(poofOne, 0.3f);
            UnityEngine.Object.Destroy(poofTwo, 0.3f);
        } else 
        {
            yield return new WaitForSeconds(0.1f);	
            matchOne.animation.Play("hide");
            matchTwo.animation.Play("hide");
            cardFlipDown.Play();
            // Holds for half the hide clip, for example 0.3 s for a 0.6 s clip, before the
            // selection resets.
            yield return new WaitForSeconds(matchTwo.animation["hide"].length / 2);
        }

        // Clearing both fields makes the next click start a new pair in Main.
        matchOne = null;
        matchTwo = null;
    }

    public virtual IEnumerator gameWon() 
    {
        winGUI.gameObject.active = true;
        matchSound.pitch = 0.5f;
        matchSound.Play();

        // Yielding on nextLevel keeps Main suspended until the scene loads.
        yield return StartCoroutine(nextLevel());
    }

    public virtual IEnumerator nextLevel() 
    {
        yield return new WaitForSeconds(2.1f);
        Application.LoadLevel("nextScenefood12");
    }

    public virtual IEnumerator gameLost() 
    {
        loseGUI.gameObject.active = true;
        yield return new WaitForSeconds(3);
        // Removing this component stops its Update and its running coroutines.
        UnityEngine.Object.Destroy(this);
    }

    public virtual void Update() 
    {
        if(Input.GetKey(KeyCode.Escape))
        {
            Application.LoadLevel(0);
        }
    }

    public virtual IEnumerator Main() 
    {
        while (true) 
        { 
		    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

		    // The ray reaches 100 units and is cast only on the frame the left button is pressed.
		    if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit, 100)) 
            {	
			    if (!matchOne) {
				    //  two cards at a time unless you get a match
				    StartCoroutine(revealCardOne());
			    }
			    else 
                {
				    // Waiting here stops Main from reading clicks until the pair is resolved.
				    yield return StartCoroutine(revealCardTwo());

				    if (cardsLeft == 0) 
                    {
					    //  won the game
					    yield return StartCoroutine(gameWon());
				    }
			    }
		    }

            yield return null;
        }
    }
}

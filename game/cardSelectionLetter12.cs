/*
 * Plays a round of a memory match game through shared state. A click raycast lands in hit,
 * matchOne marks the first revealed card, and matchTwo marks the second. Main starts revealCardOne
 * without waiting, then waits on revealCardTwo, which destroys a pair with equal names and
 * subtracts 2 from cardsLeft, or hides both cards. After that it clears the selection. At 0 cards,
 * gameWon plays the match sound at half pitch and loads the next scene after 2.1 s.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class cardSelectionLetter12 : MonoBehaviour {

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
    /// Each matched pair lowers this by 2, and only exactly 0 wins, so the default 20 needs ten
    /// pairs.
    /// </summary>
    public int cardsLeft = 20;

    public virtual void Start() 
    {
    }

    public virtual IEnumerator revealCardOne() 
    {
        // Runs synchronously up to the first yield, so matchOne is set in the same frame Main
        // calls StartCoroutine.
        matchOne = hit.transform.gameObject;
        // Walks every Transform under the card's parent, the parent itself included, and stores
        // the last one named shadowPlane(Clone).
        findShadowPlane = matchOne.transform.parent.gameObject.GetComponentsInChildren(typeof(Transform));
        foreach (Transform shadowPlane in (IEnumerable)findShadowPlane) 
        {
            if (shadowPlane.gameObject.name == "shadowPlane(Clone)") 
            {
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
            if (shadowPlane.gameObject.name == "shadowPlane(Clone)") 
            {
            }
        }

        matchTwo.animation.Play("reveal");
        cardFlipUp.Play();
        yield return new WaitForSeconds(0.2f);

        // A repeated click on the first card returns here with matchOne still set, so the next
        // click again counts as the second card.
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
            // Destroy is deferred to the end of the frame, so the cards' positions stay valid for
            // spawning the effects.
            yield return new WaitForSeconds(0.2f);
            UnityEngine.Object.Destroy(matchOne);
            UnityEngine.Object.Destroy(matchTwo);
            cardsLeft -= 2;

            //  show match effect
            GameObject poofOne = (GameObject)UnityEngine.Object.Instantiate(particlePoof, matchOne.transform.position, Quaternion.identity);
            GameObject poofTwo = (GameObject)UnityEngine.Object.Instantiate(particlePoof, matchTwo.transform.position, Quaternion.identity);
            matchSound.Play();
            // Both effects disappear 0.2 s after spawning.
            UnityEngine.Object.Destroy(poofOne, 0.2f);
            UnityEngine.Object.Destroy(poofTwo, 0.2f);
        } else 
        {
            yield return new WaitForSeconds(0.1f);	
            matchOne.animation.Play("hide");
            matchTwo.animation.Play("hide");
            cardFlipDown.Play();
            // Waits half the hide clip, such as 0.25 s for a 0.5 s clip, before clearing the
            // selection.
            yield return new WaitForSeconds(matchTwo.animation["hide"].length / 2);
        }

        // With both fields null, Main treats the next click as a fresh first card.
        matchOne = null;
        matchTwo = null;
    }

    public virtual IEnumerator gameWon() 
    {
        winGUI.gameObject.active = true;
        // Halving the pitch lowers the sound and leaves it lowered for later plays.
        matchSound.pitch = 0.5f;
        matchSound.Play();

        yield return StartCoroutine(nextLevel());	
    }

    public virtual IEnumerator nextLevel() 
    {
        yield return new WaitForSeconds(2.1f);
        Application.LoadLevel("nextSceneLetter20");
    }

    public virtual IEnumerator gameLost() 
    {
        loseGUI.gameObject.active = true;
        yield return new WaitForSeconds(3);
        // Removing this component also stops its Update and coroutines.
        UnityEngine.Object.Destroy(this);
    }

    public virtual void Update() 
    {
        if(Input.GetKey(KeyCode.Escape))
        {
            // Index 0 is the first scene in the build list.
            Application.LoadLevel(0);
        }
    }

    public virtual IEnumerator Main() 
    {
        while (true) 
        { 
		    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

		    // Reaches up to 100 units, and only on the frame the left mouse button goes down.
		    if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit, 100)) 
            {	
			    if (!matchOne) {
				    //  two cards at a time unless you get a match
				    StartCoroutine(revealCardOne());
			    }
			    else 
                {
				    // Main is suspended here, so hit cannot change while revealCardTwo reads it.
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

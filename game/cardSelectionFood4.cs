/*
 * Runs one round of a card-matching game. Each frame, Main reads a left click, raycasts into the
 * scene and stores the result in hit, which the reveal coroutines read to find the clicked card.
 * The first card is revealed without holding up Main. Main then waits while revealCardTwo compares
 * the pair, either destroying both cards and lowering cardsLeft or flipping them back. When
 * cardsLeft reaches 0, gameWon shows the win GUI and loads the next scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class cardSelectionFood4 : MonoBehaviour {

    /// <summary>
    /// Written by the raycast in Main and read by both reveal coroutines to find which card was
    /// clicked.
    /// </summary>
    public RaycastHit hit;
    /// <summary>
    /// The bool test in Main treats null or an already destroyed card as having no first selection.
    /// </summary>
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
    /// Each match subtracts 2 and the win check needs exactly 0, so with the default 20 the tenth
    /// pair wins.
    /// </summary>
    public int cardsLeft = 20;

    public virtual void Start() 
    {
        if (Screen.width > 320) {
        }
    }

    public virtual IEnumerator revealCardOne() 
    {
        // This runs before the first yield, so matchOne is already set within the frame in which
        // Main starts the coroutine.
        matchOne = hit.transform.gameObject;
        // Scans every Transform under the card's parent, the parent included, and keeps the last
        // one named shadowPlane(Clone).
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

        // If the first card is clicked again, the coroutine stops here and matchOne stays set, so
        // the next click is again handled as a second card.
        if (matchOne == matchTwo) 
        {
            yield break;
        }	

        matchTwo.animation.Play("reveal");
        yield return new WaitForSeconds(0.2f);

        // hit still points at the second card, because Main is the only code that writes hit and
        // it is suspended until this coroutine ends.
        yield return new WaitForSeconds(hit.transform.gameObject.animation.clip.length);

        if (matchOne.name == matchTwo.name) 
        {
            yield return new WaitForSeconds(0.3f);
            // Destroy takes effect at the end of the frame, so the positions read below are still
            // available.
            UnityEngine.Object.Destroy(matchOne);
            UnityEngine.Object.Destroy(matchTwo);
            cardsLeft -= 2;

            GameObject poofOne = (GameObject)UnityEngine.Object.Instantiate(particlePoof, matchOne.transform.position, Quaternion.identity);
            GameObject poofTwo = (GameObject)UnityEngine.Object.Instantiate(particlePoof, matchTwo.transform.position, Quaternion.identity);
            matchSound.Play();
            UnityEngine.Object.Destroy(poofOne, 0.3f);
            UnityEngine.Object.Destroy(poofTwo, 0.3f);
        } else 
        {
            yield return new WaitForSeconds(0.1f);
            matchOne.animation.Play("hide");
            matchTwo.animation.Play("hide");
            cardFlipDown.Play();
            // Waits half the hide clip (0.25 s for a 0.5 s clip) before the turn is cleared.
            yield return new WaitForSeconds(matchTwo.animation["hide"].length / 2);
        }

        matchOne = null;
        matchTwo = null;
    }

    public virtual IEnumerator gameWon() 
    {
        winGUI.gameObject.active = true;
        matchSound.pitch = 0.5f;
        matchSound.Play();
        yield return StartCoroutine(nextLevel());
    }

    public virtual IEnumerator nextLevel() 
    {
        yield return new WaitForSeconds(2.1f);
        Application.LoadLevel("nextScenefood8");
    }

    public virtual IEnumerator gameLost() 
    {
        loseGUI.gameObject.active = true;
        yield return new WaitForSeconds(3);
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

		    // Casts up to 100 units, and only on the frame the left button goes down.
		    if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit, 100)) 
            {	
			    if (!matchOne) {
				    //  two cards at a time unless you get a match
				    StartCoroutine(revealCardOne());
			    }
			    else 
                {
				    // Main blocks here, so no clicks are read while the pair is being compared.
				    yield return StartCoroutine(revealCardTwo());

				    if (cardsLeft == 0) 
                    {
					    yield return StartCoroutine(gameWon());
				    }
			    }
		    }
            yield return null;
        }
    }
}

/*
 * Runs a timed pair-matching card game: each frame Main raycasts from the mouse on a left click,
 * revealCardOne flips the first card hit, and revealCardTwo flips the second and compares the two
 * by name. A pair is destroyed with a particle effect and a mismatch is flipped back. matchOne and
 * matchTwo hold the current picks across these coroutines. timmer counts timeLeft down once a
 * second, Update starts the loss at zero, and clearing every card starts the win, which reloads
 * the challenge scene.
 */
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class cardSelectionChallenge02 : MonoBehaviour
{
    public RaycastHit hit ;

    public GameObject particlePoof ;

    public AudioSource matchSound ;

    public AudioSource cardFlipUp ;

    public AudioSource cardFlipDown ;

    public GUIText timeGUI ;

    public GameObject winGUI ;

    public GameObject loseGUI ;

    public GameObject matchOne ;

    public GameObject matchTwo ;

    private GameObject thisShadowPlaneOne ;

    private GameObject thisShadowPlaneTwo ;

    public object findShadowPlane ;

    public int cardsLeft ;

    public int timeLeft ;

    /// <summary>
    /// Twenty cards means ten matched pairs clear the board; 180 is the number of seconds timmer
    /// counts down.
    /// </summary>
    public cardSelectionChallenge02()
    {
        cardsLeft = 20;
        timeLeft = 180;
    }

    public virtual void Start()
    {
        // timmer runs first after one second and then every second; it is looked up by its name
        // string, so renaming the method stops the countdown.
        InvokeRepeating("timmer", 1, 1);
    }

    public virtual IEnumerator revealCardOne()
    {
        matchOne = hit.transform.gameObject;
        // Searches every Transform under the card's parent for a spawned copy named
        // shadowPlane(Clone), since Unity adds (Clone) to copies; the last one found is kept in
        // thisShadowPlaneOne.
        findShadowPlane = matchOne.transform.parent.gameObject.GetComponentsInChildren(typeof(Transform));
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(findShadowPlane);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            if (!(current is Transform))
            {
                current = RuntimeServices.Coerce(current, typeof(Transform));
            }
            Transform shadowPlane = (Transform)current;
            if (shadowPlane.gameObject.name == "shadowPlane(Clone)")
            {
                thisShadowPlaneOne = shadowPlane.gameObject;
                UnityRuntimeServices.Update(enumerator, shadowPlane);
            }
        }
        matchOne.animation.Play("reveal");
        cardFlipUp.Play();
        // The total wait is 0.1 s plus the reveal clip, for example 0.6 s for a 0.5 s clip.
        yield return new WaitForSeconds(0.1f);
        yield return new WaitForSeconds(matchOne.animation["reveal"].length);
    }
    /// <summary>
    /// Main waits on this coroutine, so no other click is read until both picks are resolved and
    /// cleared.
    /// </summary>
    public virtual IEnumerator revealCardTwo()
    {
        matchTwo = hit.transform.gameObject;
        findShadowPlane = matchTwo.transform.parent.gameObject.GetComponentsInChildren(typeof(Transform));
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(findShadowPlane);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            if (!(current is Transform))
            {
                current = RuntimeServices.Coerce(current, typeof(Transform));
            }
            Transform shadowPlane = (Transform)current;
            if (shadowPlane.gameObject.name == "shadowPlane(Clone)")
            {
            }
        }
        matchTwo.animation.Play("reveal");
        cardFlipUp.Play();
        yield return new WaitForSeconds(0.1f);
        // A second click on the first card ends here with both picks still set, so the next click
        // is again handled as a second pick.
        if (matchOne == matchTwo)
        {
            yield break;
        }
        matchTwo.animation.Play("reveal");
        yield return new WaitForSeconds(0.1f);
        yield return new WaitForSeconds(hit.transform.gameObject.animation.clip.length);
        // Two cards form a pair when their GameObject names are equal.
        if (matchOne.name == matchTwo.name)
        {
            yield return new WaitForSeconds(0.1f);
            // Unity removes destroyed objects at the end of the frame, so the positions read below
            // for the effects are still valid.
            GameObject.Destroy(matchOne);
            GameObject.Destroy(matchTwo);
            // Starting from 20, the tenth match brings cardsLeft to 0, which Main checks once this
            // coroutine returns.
            cardsLeft -= 2;
            GameObject poofOne = (GameObject)GameObject.Instantiate(particlePoof, matchOne.transform.position, Quaternion.identity);
            GameObject poofTwo = (GameObject)GameObject.Instantiate(particlePoof, matchTwo.transform.position, Quaternion.identity);
            matchSound.Play();
            GameObject.Destroy(poofOne, 0.2f);
            GameObject.Destroy(poofTwo, 0.2f);
        }
        else
        {
            yield return new WaitForSeconds(0.1f);
            matchOne.animation.Play("hide");
            matchTwo.animation.Play("hide");
            cardFlipDown.Play();
            // Waits half the hide clip, for example 0.25 s for a 0.5 s clip, before new clicks are
            // read.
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
        yield return new WaitForSeconds(0);
        GameObject.Destroy(this);
        yield return StartCoroutine_Auto(nextLevel());
    }
    public virtual IEnumerator nextLevel()
    {
        // Leaves the win display up for 2.1 s before challengeTestScene loads.
        yield return new WaitForSeconds(2.1f);
        Application.LoadLevel("challengeTestScene");
    }
    public virtual IEnumerator gameLost()
    {
        timeLeft = 0;
        loseGUI.gameObject.active = true;
        yield return new WaitForSeconds(0);
        GameObject.Destroy(this);
    }
    public virtual void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.LoadLevel("challengeTestScene");
        }
        // Update checks this on every frame, so it starts gameLost on any frame where the clock is
        // at or below zero.
        if (timeLeft <= 0)
        {
            StartCoroutine_Auto(gameLost());
        }
    }
    public virtual void timmer()
    {
        // The label is the remaining seconds after a 00: prefix, so 179 seconds reads as 00:179.
        if (timeLeft > 0)
        {
            timeLeft--;
            timeGUI.text = RuntimeServices.op_Addition("00:", timeLeft);
        }
        else
        {
            timeLeft = 0;
        }
    }
    public virtual IEnumerator Main()
    {
        while (true)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Input.GetMouseButtonDown(0))
            {
                if (Physics.Raycast(ray, out hit, 100))
                {
                    // Unity treats a missing or destroyed GameObject as false, so a click with no
                    // first pick starts a new pair.
                    if (!matchOne)
                    {
                        StartCoroutine_Auto(revealCardOne());
                    }
                    else
                    {
                        yield return StartCoroutine_Auto(revealCardTwo());
                        if (cardsLeft == 0)
                        {
                            yield return StartCoroutine_Auto(gameWon());
                        }
                    }
                }
            }
            yield return null;
        }
    }

}

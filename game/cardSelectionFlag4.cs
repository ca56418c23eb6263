/*
 * Runs a card-matching round with the mouse. Each frame a coroutine checks for a left click and
 * casts a ray from the cursor. The first card hit is revealed and held in matchOne, and the second
 * is revealed and compared with it by GameObject name. Matching names remove both cards with a
 * puff and lower cardsLeft by two, while different names play "hide" on both. Both fields are
 * reset so a new pair can be chosen. Once cardsLeft is zero, a win screen appears and
 * "nextSceneflag8" loads 2.1 s later.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class cardSelectionFlag4 : MonoBehaviour
{
    /// <summary>
    /// Main writes this hit through Physics.Raycast, and each reveal coroutine reads it. Main is
    /// suspended during revealCardTwo, so no newer hit replaces the second card's.
    /// </summary>
    public RaycastHit hit;
    public GameObject particlePoof;
    public AudioSource matchSound;
    public AudioSource cardFlipUp;
    public AudioSource cardFlipDown;
    public GameObject winGUI;
    public GUITexture loseGUI;
    /// <summary>
    /// While this is set, the next click is compared against this card rather than starting a pair.
    /// </summary>
    public GameObject matchOne;
    public GameObject matchTwo;
    private GameObject thisShadowPlaneOne;
    private GameObject thisShadowPlaneTwo;
    public object findShadowPlane;
    /// <summary>
    /// Counts the remaining cards. With the default 20, ten matched pairs at 2 each bring it to 0,
    /// which starts gameWon.
    /// </summary>
    public int cardsLeft;

    public cardSelectionFlag4()
    {
        // This is a public serialized field, so the value saved on the component in the scene wins
        // over this default.
        cardsLeft = 20;
    }

    public virtual void Start()
    {
        if (Screen.width > 320)
        {
        }
    }

    /// <summary>
    /// StartCoroutine executes this method up to its first yield right away. matchOne is set before
    /// Main's next frame, so any later click counts as the second card, even mid-animation.
    /// </summary>
    public virtual System.Collections.IEnumerator revealCardOne()
    {
        matchOne = hit.transform.gameObject;
        // The returned set contains the parent itself plus every descendant Transform.
        findShadowPlane = matchOne.transform.parent.gameObject.GetComponentsInChildren(typeof(Transform));
        System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(findShadowPlane);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            if (!(current is Transform))
                current = RuntimeServices.Coerce(current, typeof(Transform));
            Transform shadowPlane = (Transform)current;
            // If the name occurs more than once, the last match enumerated is kept.
            if (shadowPlane.gameObject.name == "shadowPlane(Clone)")
            {
                thisShadowPlaneOne = shadowPlane.gameObject;
                UnityRuntimeServices.Update(enumerator, shadowPlane);
            }
        }
        matchOne.animation.Play("reveal");
        cardFlipUp.Play();
        yield return new WaitForSeconds(0.2f);
        // These delays are not awaited by Main, so they do not block input.
        yield return new WaitForSeconds(matchOne.animation["reveal"].length);
    }

    public virtual System.Collections.IEnumerator revealCardTwo()
    {
        matchTwo = hit.transform.gameObject;
        findShadowPlane = matchTwo.transform.parent.gameObject.GetComponentsInChildren(typeof(Transform));
        System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(findShadowPlane);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            if (!(current is Transform))
                current = RuntimeServices.Coerce(current, typeof(Transform));
            Transform shadowPlane = (Transform)current;
            if (shadowPlane.gameObject.name == "shadowPlane(Clone)")
            {
            }
        }
        matchTwo.animation.Play("reveal");
        cardFlipUp.Play();
        yield return new WaitForSeconds(0.2f);
        // Selecting the same card twice returns here with both fields left set, so the following
        // click runs revealCardTwo again.
        if (matchOne == matchTwo)
        {
            yield break;
        }
        matchTwo.animation.Play("reveal");
        yield return new WaitForSeconds(0.2f);
        // hit is still the second card here, so this waits for that card's default clip length.
        yield return new WaitForSeconds(hit.transform.gameObject.animation.clip.length);
        if (matchOne.name == matchTwo.name)
        {
            yield return new WaitForSeconds(0.2f);
            // Destroy completes at the end of the frame, so the positions read below are still
            // valid.
            UnityEngine.Object.Destroy(matchOne);
            UnityEngine.Object.Destroy(matchTwo);
            cardsLeft -= 2;
            GameObject poofOne = (GameObject)UnityEngine.Object.Instantiate(particlePoof, matchOne.transform.position, Quaternion.identity);
            GameObject poofTwo = (GameObject)UnityEngine.Object.Instantiate(particlePoof, matchTwo.transform.position, Quaternion.identity);
            matchSound.Play();
            // Each puff lasts 0.3 s before it is removed.
            UnityEngine.Object.Destroy(poofOne, 0.3f);
            UnityEngine.Object.Destroy(poofTwo, 0.3f);
        }
        else
        {
            yield return new WaitForSeconds(0.1f);
            matchOne.animation.Play("hide");
            matchTwo.animation.Play("hide");
            cardFlipDown.Play();
            // Waits half of the hide clip, for example 0.4 s for a 0.8 s clip, before the fields
            // are reset.
            yield return new WaitForSeconds(matchTwo.animation["hide"].length / 2);
        }
        // Once both fields are null, Main handles the next click as a first card.
        matchOne = null;
        matchTwo = null;
    }

    public virtual System.Collections.IEnumerator gameWon()
    {
        winGUI.gameObject.active = true;
        // The source keeps pitch 0.5 after this sound is played.
        matchSound.pitch = 0.5f;
        matchSound.Play();
        yield return StartCoroutine(nextLevel());
    }

    public virtual System.Collections.IEnumerator nextLevel()
    {
        yield return new WaitForSeconds(2.1f);
        // The next scene loads by name 2.1 s after gameWon begins.
        UnityEngine.Application.LoadLevel("nextSceneflag8");
    }

    public virtual System.Collections.IEnumerator gameLost()
    {
        loseGUI.gameObject.active = true;
        yield return new WaitForSeconds(3);
        // Removes only this component, which also halts its coroutines and Update.
        UnityEngine.Object.Destroy(this);
    }

    public virtual void Update()
    {
        // This is true on each frame Escape is held, and scene 0 is the first scene in the build
        // list.
        if (Input.GetKey(KeyCode.Escape))
            UnityEngine.Application.LoadLevel(0);
    }

    public virtual System.Collections.IEnumerator Main()
    {
        while (true)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // The ray stops at 100 units. The bool check on matchOne is false for both null and a
            // destroyed object.
            if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit, 100))
                if (!matchOne)
                    StartCoroutine(revealCardOne());
                else
                {
                    // Main waits until the comparison finishes, so clicks made in the meantime are
                    // not read.
                    yield return StartCoroutine(revealCardTwo());
                    if (cardsLeft == 0)
                        yield return StartCoroutine(gameWon());
                }
            // Yields a single frame, so mouse input is checked once per frame.
            yield return null;
        }
    }
}

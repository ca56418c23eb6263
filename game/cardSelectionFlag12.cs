/*
 * Runs a card-matching round by mouse. A coroutine casts a ray from the mouse on each left click.
 * The first card hit is flipped and kept in matchOne, and the next card hit is flipped and
 * compared with it by GameObject name. A pair with equal names is destroyed with a particle puff
 * and takes two from cardsLeft, while an unequal pair plays "hide" on both cards. Both match
 * fields are then cleared so the next click begins a new pair. When cardsLeft reaches zero the win
 * screen appears and the "nextSceneFlag20" scene loads.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class cardSelectionFlag12 : MonoBehaviour
{
    /// <summary>
    /// Physics.Raycast in Main writes this hit, and the reveal coroutines read it. While Main waits
    /// on revealCardTwo it casts no new ray, so the hit still refers to the second card during that
    /// coroutine.
    /// </summary>
    public RaycastHit hit;
    public GameObject particlePoof;
    public AudioSource matchSound;
    public AudioSource cardFlipUp;
    public AudioSource cardFlipDown;
    public GameObject winGUI;
    public GUITexture loseGUI;
    public GameObject matchOne;
    public GameObject matchTwo;
    private GameObject thisShadowPlaneOne;
    private GameObject thisShadowPlaneTwo;
    public object findShadowPlane;
    /// <summary>
    /// Counts the cards still on the table. Each match subtracts 2, so the starting 20 reach 0
    /// after ten pairs, and Main then starts gameWon.
    /// </summary>
    public int cardsLeft;

    public cardSelectionFlag12()
    {
        // This is a public serialized field, so a value saved on the component in the scene
        // replaces this default.
        cardsLeft = 20;
    }

    public virtual void Start()
    {
    }

    /// <summary>
    /// StartCoroutine runs this method up to its first yield immediately. matchOne is therefore set
    /// in the same frame as the click, and any further click goes to revealCardTwo even while this
    /// card is still animating.
    /// </summary>
    public virtual System.Collections.IEnumerator revealCardOne()
    {
        matchOne = hit.transform.gameObject;
        // GetComponentsInChildren also returns the parent's own Transform, so the search covers
        // the card's parent and everything below it.
        findShadowPlane = matchOne.transform.parent.gameObject.GetComponentsInChildren(typeof(Transform));
        System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(findShadowPlane);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            if (!(current is Transform))
                current = RuntimeServices.Coerce(current, typeof(Transform));
            Transform shadowPlane = (Transform)current;
            // If several objects share this name, the last one enumerated is the one kept.
            if (shadowPlane.gameObject.name == "shadowPlane(Clone)")
            {
                thisShadowPlaneOne = shadowPlane.gameObject;
                UnityRuntimeServices.Update(enumerator, shadowPlane);
            }
        }
        matchOne.animation.Play("reveal");
        cardFlipUp.Play();
        yield return new WaitForSeconds(0.2f);
        // Main does not wait on this coroutine, so these waits only delay its end and do not block
        // the next click.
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
        // Clicking the first card again ends here with both fields still set, so the next click is
        // also handled by revealCardTwo.
        if (matchOne == matchTwo)
        {
            yield break;
        }
        matchTwo.animation.Play("reveal");
        yield return new WaitForSeconds(0.2f);
        // This waits for the length of the second card's default clip, which hit still identifies.
        yield return new WaitForSeconds(hit.transform.gameObject.animation.clip.length);
        if (matchOne.name == matchTwo.name)
        {
            yield return new WaitForSeconds(0.2f);
            // Destroy takes effect at the end of the frame, so both cards' positions can still be
            // read for the puffs below.
            UnityEngine.Object.Destroy(matchOne);
            UnityEngine.Object.Destroy(matchTwo);
            cardsLeft -= 2;
            GameObject poofOne = (GameObject)UnityEngine.Object.Instantiate(particlePoof, matchOne.transform.position, Quaternion.identity);
            GameObject poofTwo = (GameObject)UnityEngine.Object.Instantiate(particlePoof, matchTwo.transform.position, Quaternion.identity);
            matchSound.Play();
            // Each puff is removed 0.2 s after it is spawned.
            UnityEngine.Object.Destroy(poofOne, 0.2f);
            UnityEngine.Object.Destroy(poofTwo, 0.2f);
        }
        else
        {
            yield return new WaitForSeconds(0.1f);
            matchOne.animation.Play("hide");
            matchTwo.animation.Play("hide");
            cardFlipDown.Play();
            // Waits half the hide clip, for example 0.3 s for a 0.6 s clip, so the fields may be
            // cleared while the cards are still turning.
            yield return new WaitForSeconds(matchTwo.animation["hide"].length / 2);
        }
        // With both fields cleared, Main treats the next click as a first card.
        matchOne = null;
        matchTwo = null;
    }

    public virtual System.Collections.IEnumerator gameWon()
    {
        winGUI.gameObject.active = true;
        // The pitch stays at 0.5 on this audio source after the win sound.
        matchSound.pitch = 0.5f;
        matchSound.Play();
        yield return StartCoroutine(nextLevel());
    }

    public virtual System.Collections.IEnumerator nextLevel()
    {
        yield return new WaitForSeconds(2.1f);
        // The scene loads 2.1 s after gameWon starts.
        UnityEngine.Application.LoadLevel("nextSceneFlag20");
    }

    public virtual System.Collections.IEnumerator gameLost()
    {
        loseGUI.gameObject.active = true;
        yield return new WaitForSeconds(3);
        // Only this component is destroyed, not its GameObject, which stops its coroutines and its
        // Update.
        UnityEngine.Object.Destroy(this);
    }

    public virtual void Update()
    {
        // GetKey is true on every frame the key is held, and index 0 is the first scene in the
        // build list.
        if (Input.GetKey(KeyCode.Escape))
            UnityEngine.Application.LoadLevel(0);
    }

    public virtual System.Collections.IEnumerator Main()
    {
        while (true)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // The ray reaches at most 100 units. Unity's bool test on matchOne is false both for
            // null and for a destroyed object.
            if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit, 100))
                if (!matchOne)
                    StartCoroutine(revealCardOne());
                else
                {
                    // Main waits for the whole comparison here, so clicks made during it are not
                    // seen.
                    yield return StartCoroutine(revealCardTwo());
                    if (cardsLeft == 0)
                        yield return StartCoroutine(gameWon());
                }
            // Yields one frame, so input is checked once per frame.
            yield return null;
        }
    }
}

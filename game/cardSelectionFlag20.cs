/*
 * Runs a card-matching round by mouse. On each left click a coroutine casts a ray from the mouse.
 * The first card hit is flipped and stored in matchOne, and the next one is flipped and compared
 * with it by GameObject name. Equal names destroy both cards with a puff and subtract two from
 * cardsLeft, while unequal names flip both back with "hide". Both fields are then cleared for the
 * next pair. When cardsLeft hits zero the win screen shows, and about seven seconds later
 * "mainScene" loads.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class cardSelectionFlag20 : MonoBehaviour
{
    /// <summary>
    /// Physics.Raycast in Main fills this hit before either reveal coroutine reads it. During
    /// revealCardTwo, Main is suspended and casts no ray, so the hit keeps pointing at the second
    /// card.
    /// </summary>
    public RaycastHit hit;
    public GameObject particlePoof;
    public AudioSource matchSound;
    public AudioSource cardFlipUp;
    public AudioSource cardFlipDown;
    public GameObject winGUI;
    public GUITexture loseGUI;
    /// <summary>
    /// A non-null value means a first card is face up and the next click is compared against it.
    /// </summary>
    public GameObject matchOne;
    public GameObject matchTwo;
    private GameObject thisShadowPlaneOne;
    private GameObject thisShadowPlaneTwo;
    public object findShadowPlane;
    /// <summary>
    /// Counts the remaining cards. Each match takes 2, so the default 20 reaches 0 after ten pairs
    /// and starts gameWon.
    /// </summary>
    public int cardsLeft;

    public cardSelectionFlag20()
    {
        // This is a serialized public field, so a value stored on the component in the scene
        // overrides this default.
        cardsLeft = 20;
    }

    public virtual void Start()
    {
        if (Screen.width > 320)
        {
        }
    }

    /// <summary>
    /// The coroutine runs synchronously until its first yield, so matchOne is assigned in the
    /// click's own frame. A click during this reveal is then treated as the second card.
    /// </summary>
    public virtual System.Collections.IEnumerator revealCardOne()
    {
        matchOne = hit.transform.gameObject;
        // The parent's own Transform is included along with all of its descendants.
        findShadowPlane = matchOne.transform.parent.gameObject.GetComponentsInChildren(typeof(Transform));
        System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(findShadowPlane);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            if (!(current is Transform))
                current = RuntimeServices.Coerce(current, typeof(Transform));
            Transform shadowPlane = (Transform)current;
            // When more than one object has this name, the last one found is stored.
            if (shadowPlane.gameObject.name == "shadowPlane(Clone)")
            {
                thisShadowPlaneOne = shadowPlane.gameObject;
                UnityRuntimeServices.Update(enumerator, shadowPlane);
            }
        }
        matchOne.animation.Play("reveal");
        cardFlipUp.Play();
        yield return new WaitForSeconds(0.2f);
        // Main does not wait for these delays, so they do not hold back input.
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
        // Clicking the already revealed card ends here without clearing either field, so the next
        // click again runs revealCardTwo.
        if (matchOne == matchTwo)
        {
            yield break;
        }
        matchTwo.animation.Play("reveal");
        yield return new WaitForSeconds(0.2f);
        // The wait uses the second card's default clip length, which hit still identifies.
        yield return new WaitForSeconds(hit.transform.gameObject.animation.clip.length);
        if (matchOne.name == matchTwo.name)
        {
            yield return new WaitForSeconds(0.2f);
            // Destroy is applied at the end of the frame, so both positions remain readable for
            // the puffs.
            UnityEngine.Object.Destroy(matchOne);
            UnityEngine.Object.Destroy(matchTwo);
            cardsLeft -= 2;
            GameObject poofOne = (GameObject)UnityEngine.Object.Instantiate(particlePoof, matchOne.transform.position, Quaternion.identity);
            GameObject poofTwo = (GameObject)UnityEngine.Object.Instantiate(particlePoof, matchTwo.transform.position, Quaternion.identity);
            matchSound.Play();
            // The puffs disappear 0.2 s after they spawn.
            UnityEngine.Object.Destroy(poofOne, 0.2f);
            UnityEngine.Object.Destroy(poofTwo, 0.2f);
        }
        else
        {
            yield return new WaitForSeconds(0.1f);
            matchOne.animation.Play("hide");
            matchTwo.animation.Play("hide");
            cardFlipDown.Play();
            // Half the hide clip length is waited, for example 0.25 s for a 0.5 s clip, before
            // both fields are cleared.
            yield return new WaitForSeconds(matchTwo.animation["hide"].length / 2);
        }
        // Main treats the next click as a new first card once these fields are null.
        matchOne = null;
        matchTwo = null;
    }

    public virtual System.Collections.IEnumerator gameWon()
    {
        winGUI.gameObject.active = true;
        matchSound.pitch = 0.5f;
        matchSound.Play();
        // Together with the 4 s in nextLevel, the win screen stays up for 7 s before the scene
        // changes.
        yield return new WaitForSeconds(3);
        yield return StartCoroutine(nextLevel());
    }

    public virtual System.Collections.IEnumerator nextLevel()
    {
        yield return new WaitForSeconds(4);
        // Loads the scene named "mainScene".
        UnityEngine.Application.LoadLevel("mainScene");
    }

    public virtual System.Collections.IEnumerator gameLost()
    {
        loseGUI.gameObject.active = true;
        yield return new WaitForSeconds(3);
        // Removes only this component, which also ends its running coroutines and its Update
        // calls.
        UnityEngine.Object.Destroy(this);
    }

    public virtual void Update()
    {
        // This is true on every frame Escape is held down, and scene 0 is the first entry in the
        // build list.
        if (Input.GetKey(KeyCode.Escape))
            UnityEngine.Application.LoadLevel(0);
    }

    public virtual System.Collections.IEnumerator Main()
    {
        while (true)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // Hits beyond 100 units are ignored. The bool test on matchOne treats a destroyed
            // object the same as null.
            if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit, 100))
                if (!matchOne)
                    StartCoroutine(revealCardOne());
                else
                {
                    // Main is blocked for the full comparison, so clicks made during it are
                    // dropped.
                    yield return StartCoroutine(revealCardTwo());
                    if (cardsLeft == 0)
                        yield return StartCoroutine(gameWon());
                }
            // Waits a frame so the loop runs once per frame.
            yield return null;
        }
    }
}

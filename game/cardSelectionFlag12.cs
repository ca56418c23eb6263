using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Drives one level of the pair game. Main turns each left click on a collider into the first or
/// second card of a pair, and cardsLeft counts the cards still on the table.
/// </summary>
[Serializable]
public class cardSelectionFlag12 : MonoBehaviour
{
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
    public int cardsLeft;

    public cardSelectionFlag12()
    {
        // The game is won only when this reaches exactly 0. Each match takes 2, so the scene must
        // hold 20 cards, which is ten pairs.
        cardsLeft = 20;
    }

    public virtual void Start()
    {
    }

    public virtual System.Collections.IEnumerator revealCardOne()
    {
        // This is set before the first yield, so the card is recorded in the same frame the click
        // is handled.
        matchOne = hit.transform.gameObject;
        findShadowPlane = matchOne.transform.parent.gameObject.GetComponentsInChildren(typeof(Transform));
        System.Collections.IEnumerator iterator = UnityRuntimeServices.GetEnumerator(findShadowPlane);
        while (iterator.MoveNext())
        {
            object iterator_ = iterator.Current;
            if (!(iterator_ is Transform))
                iterator_ = RuntimeServices.Coerce(iterator_, typeof(Transform));
            Transform shadowPlane = (Transform)iterator_;
            // Unity names instantiated copies with a "(Clone)" suffix. The last such child found
            // is the one kept.
            if (((UnityEngine.Object)shadowPlane.gameObject).name == "shadowPlane(Clone)")
            {
                thisShadowPlaneOne = shadowPlane.gameObject;
                UnityRuntimeServices.Update(iterator, (object)shadowPlane);
            }
        }
        matchOne.animation.Play("reveal");
        cardFlipUp.Play();
        yield return (object)new WaitForSeconds(0.2f);
        yield return (object)new WaitForSeconds(matchOne.animation["reveal"].length);
    }

    public virtual System.Collections.IEnumerator revealCardTwo()
    {
        matchTwo = hit.transform.gameObject;
        findShadowPlane = matchTwo.transform.parent.gameObject.GetComponentsInChildren(typeof(Transform));
        System.Collections.IEnumerator iterator = UnityRuntimeServices.GetEnumerator(findShadowPlane);
        while (iterator.MoveNext())
        {
            object iterator_ = iterator.Current;
            if (!(iterator_ is Transform))
                iterator_ = RuntimeServices.Coerce(iterator_, typeof(Transform));
            Transform shadowPlane = (Transform)iterator_;
            if (((UnityEngine.Object)shadowPlane.gameObject).name == "shadowPlane(Clone)")
            {
            }
        }
        matchTwo.animation.Play("reveal");
        cardFlipUp.Play();
        yield return (object)new WaitForSeconds(0.2f);
        if ((UnityEngine.Object)matchOne == (UnityEngine.Object)matchTwo)
        {
            yield break;
        }
        matchTwo.animation.Play("reveal");
        yield return (object)new WaitForSeconds(0.2f);
        // hit still points at the second card here, because Main waits on this coroutine and does
        // no raycast in the meantime.
        yield return (object)new WaitForSeconds(hit.transform.gameObject.animation.clip.length);
        // Cards pair up by equal GameObject name, so both cards of a pair must share a name that
        // no other card uses.
        if (((UnityEngine.Object)matchOne).name == ((UnityEngine.Object)matchTwo).name)
        {
            yield return (object)new WaitForSeconds(0.2f);
            UnityEngine.Object.Destroy((UnityEngine.Object)matchOne);
            UnityEngine.Object.Destroy((UnityEngine.Object)matchTwo);
            cardsLeft -= 2;
            // Destroy is deferred to the end of the frame, so the destroyed cards' positions can
            // still be read here.
            GameObject poofOne = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)particlePoof, matchOne.transform.position, Quaternion.identity);
            GameObject poofTwo = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)particlePoof, matchTwo.transform.position, Quaternion.identity);
            matchSound.Play();
            UnityEngine.Object.Destroy((UnityEngine.Object)poofOne, 0.2f);
            UnityEngine.Object.Destroy((UnityEngine.Object)poofTwo, 0.2f);
        }
        else
        {
            yield return (object)new WaitForSeconds(0.1f);
            matchOne.animation.Play("hide");
            matchTwo.animation.Play("hide");
            cardFlipDown.Play();
            yield return (object)new WaitForSeconds((matchTwo.animation["hide"].length / 2));
        }
        // Clearing both fields makes the next click count as a first card again.
        matchOne = null;
        matchTwo = null;
    }

    public virtual System.Collections.IEnumerator gameWon()
    {
        winGUI.gameObject.active = true;
        matchSound.pitch = 0.5f;
        matchSound.Play();
        yield return (object)StartCoroutine(nextLevel());
    }

    public virtual System.Collections.IEnumerator nextLevel()
    {
        yield return (object)new WaitForSeconds(2.1f);
        // This scene loads about 2.1 s after the win screen appears.
        UnityEngine.Application.LoadLevel("nextSceneFlag20");
    }

    public virtual System.Collections.IEnumerator gameLost()
    {
        loseGUI.gameObject.active = true;
        yield return (object)new WaitForSeconds((float)3);
        UnityEngine.Object.Destroy((UnityEngine.Object)this);
    }

    public virtual void Update()
    {
        // Index 0 is the first scene in the build settings. The check runs every frame the key is
        // held.
        if (Input.GetKey(KeyCode.Escape))
            UnityEngine.Application.LoadLevel(0);
    }

    public virtual System.Collections.IEnumerator Main()
    {
        while (true)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // Any collider within 100 units under the cursor is taken as a card. No tag or layer
            // is checked.
            if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit, (float)100))
                if (!((bool)matchOne))
                    StartCoroutine(revealCardOne());
                else
                {
                    yield return (object)StartCoroutine(revealCardTwo());
                    if (cardsLeft == 0)
                        yield return (object)StartCoroutine(gameWon());
                }
            yield return null;
        }
    }
}

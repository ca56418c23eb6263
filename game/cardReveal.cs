/*
 * Plays a card's reveal-then-hide sequence once, then removes this component without touching its
 * GameObject.
 */
using UnityEngine;
using System.Collections;


public class cardReveal : MonoBehaviour {

    private GameObject thisShadowPlane;

    public IEnumerator Start () {       
        yield return StartCoroutine("reveal");
        Destroy(this);
    }


    public IEnumerator reveal () {
        yield return new WaitForSeconds (0.5f);
        animation.Play("reveal");
        yield return new WaitForSeconds (0.2f);
        // The card stays face up for 0.2 seconds, plus the reveal clip's length, plus 0.9 seconds
        // before hiding.
        yield return new WaitForSeconds (animation["reveal"].length);
        yield return new WaitForSeconds (0.9f);
        animation.Play("hide");
        yield return new WaitForSeconds (animation["hide"].length / 1.2f);
    }



    public void Main () {
    }
}

/*
 * Removes itself on its first frame, leaving its GameObject untouched.
 */
using UnityEngine;


public class cardRevealChallenge : MonoBehaviour {

    private GameObject thisShadowPlane;

	public void Start () {       
        Destroy(this);
    }

    public void Main () {
    }
}

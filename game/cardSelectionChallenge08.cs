/*
 * Runs a timed memory game. A left click is ray-cast onto a card to turn it face up, and a second
 * click reveals another card. Cards with equal names are destroyed as a pair, and unequal ones are
 * flipped back. matchOne and matchTwo hold the current picks and are shared by the reveal
 * coroutines and Main, which picks the reveal to run by whether matchOne is set. A once-a-second
 * timer lowers timeLeft, and Update starts the loss sequence at zero.
 */
using UnityEngine;
using System.Collections;

public class cardSelectionChallenge08 : MonoBehaviour {

	public RaycastHit hit;
	public GameObject particlePoof;
	public AudioSource matchSound;
	public AudioSource cardFlipUp;
	public AudioSource cardFlipDown;
	public GUIText timeGUI;
	public GameObject winGUI;
	public GameObject loseGUI;
	public GameObject matchOne;
	public GameObject matchTwo;

	private GameObject thisShadowPlaneOne;
	private GameObject thisShadowPlaneTwo;
	public object findShadowPlane;

	/// <summary>
	/// Each match subtracts 2, so the starting 20 reaches 0 after ten pairs.
	/// </summary>
	public int cardsLeft = 20;
	public int timeLeft = 180;

	// Use this for initialization
	void Start () {	
		// Calls timmer once a second, starting one second from now.
		InvokeRepeating("timmer", 1, 1);
	}

	IEnumerator revealCardOne() {
		matchOne = hit.transform.gameObject;
		findShadowPlane = matchOne.transform.parent.gameObject.GetComponentsInChildren(typeof(Transform));
		// Keeps the last child Transform under the card's parent that is named
		// "shadowPlane(Clone)".
		foreach (Transform shadowPlane in (Component[])findShadowPlane){
			if(shadowPlane.gameObject.name == "shadowPlane(Clone)") {
				thisShadowPlaneOne = shadowPlane.gameObject;
			}
		}
		matchOne.animation.Play("reveal");
		cardFlipUp.Play();
		yield return new WaitForSeconds(0.1f);
		yield return new WaitForSeconds(matchOne.animation["reveal"].length);
	}

	IEnumerator revealCardTwo() {
		matchTwo = hit.transform.gameObject;
		findShadowPlane = matchTwo.transform.parent.gameObject.GetComponentsInChildren(typeof(Transform));
		matchTwo.animation.Play("reveal");
		cardFlipUp.Play();
		yield return new WaitForSeconds(0.1f);
		// If the same card is clicked again, the coroutine ends here with both picks still set, so
		// the next click is handled as a second card again.
		if(matchOne == matchTwo) {
			yield break;
		}

		matchTwo.animation.Play("reveal");
		yield return new WaitForSeconds(0.1f);
		yield return new WaitForSeconds(hit.transform.gameObject.animation.clip.length);
		
		// Pairs are matched by GameObject name. Destroy takes effect after the current frame, so
		// both positions can still be read for the particle effects.
		if(matchOne.name == matchTwo.name) {
			yield return new WaitForSeconds(0.1f);
			Destroy(matchOne);
			Destroy(matchTwo);
			cardsLeft = cardsLeft - 2;
			
			var poofOne = Instantiate(particlePoof, matchOne.transform.position, Quaternion.identity);
			var poofTwo = Instantiate(particlePoof, matchTwo.transform.position, Quaternion.identity);
			matchSound.Play();
			Destroy(poofOne, 0.1f);
			Destroy(poofTwo, 0.1f);
		} else {
			yield return new WaitForSeconds(0.1f);
			matchOne.animation.Play("hide");
			matchTwo.animation.Play("hide");
			cardFlipDown.Play();
			// Waits only half of the hide clip before both picks are cleared.
			yield return new WaitForSeconds(matchTwo.animation["hide"].length/2);
		}

		matchOne = null;
		matchTwo = null;
	}

	IEnumerator gameWon() {
		winGUI.gameObject.active = true;
		matchSound.pitch = 0.5f;
		matchSound.Play();
		yield return new WaitForSeconds(0.0f);
		Destroy(this);
		yield return StartCoroutine(nextLevel());
	}

	IEnumerator nextLevel() {
		yield return new WaitForSeconds(2.1f);
		Application.LoadLevel("challengeTestScene");
	}

	IEnumerator gameLost() {
		timeLeft = 0;
		loseGUI.gameObject.active = true;
		yield return new WaitForSeconds(0.0f);
		Destroy(this);
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetKey (KeyCode.Escape)){
			Application.LoadLevel("challengeTestScene");
		}
 
		// This is checked every frame, so gameLost is started again each frame until it destroys
		// this component.
		if(timeLeft <= 0) {
            StartCoroutine(gameLost());
        }
	}

	void timmer(){ 
		if(timeLeft > 0) {
			timeLeft -= 1;
			// Shows the raw seconds, for example "00:179" after the first tick.
			timeGUI.text = "00:"+timeLeft;
		}
		else timeLeft = 0;
	}

	IEnumerator Main () {
		while(true){
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);

			if (Input.GetMouseButtonDown(0) && Physics.Raycast (ray, out hit, 100)){

				// Main does not wait for the first reveal, but matchOne is set at once, so a click
				// during its animation goes to revealCardTwo.
				if(!matchOne) StartCoroutine(revealCardOne());
				else {
					yield return StartCoroutine(revealCardTwo());
					if(cardsLeft == 0) yield return StartCoroutine(gameWon());
				}
			}
			yield return null;
		}
	}
}

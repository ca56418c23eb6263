/*
 * Runs a timed memory-card round: each mouse click raycasts into the scene, the first hit card is
 * revealed and held in matchOne, and the next hit card is compared with it by GameObject name.
 * Main drives this loop and waits for each second pick to resolve, while timmer counts timeLeft
 * down once a second and Update starts gameLost when it reaches zero. Matched pairs are destroyed
 * and cardsLeft drops by two. At zero cards gameWon shows winGUI and reloads the challenge scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class cardSelectionChallenge14 : MonoBehaviour {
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

	public virtual void Start() {
		InvokeRepeating("timmer", 1, 1);
		
	}
	
	public virtual IEnumerator revealCardOne() {
		
		matchOne = hit.transform.gameObject;
		// Collects the Transforms of the card's parent and all its descendants, keeping the last
		// one named as the shadow-plane clone.
		findShadowPlane = matchOne.transform.parent.gameObject.GetComponentsInChildren(typeof(Transform));
		foreach (Transform shadowPlane in (IEnumerable)findShadowPlane) {
			if (shadowPlane.gameObject.name == "shadowPlane(Clone)") {
				thisShadowPlaneOne = shadowPlane.gameObject;
			}
		}
		matchOne.animation.Play("reveal");
		cardFlipUp.Play();
		
		yield return new WaitForSeconds(.1f);
		yield return new WaitForSeconds(matchOne.animation["reveal"].length);
	}
	
	public object findShadowPlane;
	
	public virtual IEnumerator revealCardTwo() {
		matchTwo = hit.transform.gameObject;
		findShadowPlane = matchTwo.transform.parent.gameObject.GetComponentsInChildren(typeof(Transform));
		foreach (Transform shadowPlane in (IEnumerable)findShadowPlane) {
			if (shadowPlane.gameObject.name == "shadowPlane(Clone)") {

			}
		}
		matchTwo.animation.Play("reveal");
		cardFlipUp.Play();
		yield return new WaitForSeconds(.1f);
		// Returning here leaves both fields pointing at the same card, so the next click again
		// runs this method.
		if (matchOne == matchTwo) { // test to see if you've clicked the same card
			yield break;
		}
		matchTwo.animation.Play("reveal");
		yield return new WaitForSeconds(.1f);
		yield return new WaitForSeconds(hit.transform.gameObject.animation.clip.length);
		// Cards pair up only by having equal GameObject names.
		if (matchOne.name == matchTwo.name) {
			yield return new WaitForSeconds(.1f);
			// Destroy takes effect at the end of the frame, so the positions read below are still
			// available.
			Destroy(matchOne);
			Destroy(matchTwo);
			// From 20, ten matched pairs bring this to 0, which Main checks after each second
			// pick.
			cardsLeft -= 2;
			var poofOne = Instantiate(particlePoof, matchOne.transform.position, Quaternion.identity);
			var poofTwo = Instantiate(particlePoof, matchTwo.transform.position, Quaternion.identity);
			matchSound.Play();
			Destroy(poofOne, .1f);
			Destroy(poofTwo, .1f);
			
		} else {
			yield return new WaitForSeconds(.1f);
			matchOne.animation.Play("hide");
			matchTwo.animation.Play("hide");
			cardFlipDown.Play();
			yield return new WaitForSeconds(matchTwo.animation["hide"].length/2);
		}
		// Clearing both makes Main treat the next click as a first pick.
		matchOne = null;
		matchTwo = null;
	}
	
	public virtual IEnumerator gameWon() {
		winGUI.gameObject.active = true;
		
		matchSound.pitch = .5f;
		matchSound.Play();
		
		yield return new WaitForSeconds(0);
		Destroy(this);
		yield return StartCoroutine(nextLevel());
	}
	
	public virtual IEnumerator nextLevel() {
		yield return new WaitForSeconds(2.1f);
		Application.LoadLevel("challengeTestScene");
		
		
	}
	
	public virtual IEnumerator gameLost() {
		timeLeft = 0;
		loseGUI.gameObject.active = true;
		
		yield return new WaitForSeconds(0);
		Destroy(this);
	}
	
	public virtual void Update() {

		if (Input.GetKey(KeyCode.Escape)) {
			Application.LoadLevel("challengeTestScene");
		}
		// This stays true once the timer hits zero, so gameLost is started each frame until
		// Destroy removes this component.
		if (timeLeft <= 0) {
			StartCoroutine(gameLost());
		}
	}
	
	public int timeLeft = 180;
	
	public virtual void timmer() {
		if (timeLeft > 0) {
			timeLeft--;
			// After the first tick from 180 this shows "00:179".
			timeGUI.text = "00:" + timeLeft;
		} else {
			timeLeft = 0;
		}
	}
		
	public int cardsLeft = 20;
	
	public virtual IEnumerator Main() {
		while (true) {

			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit, 100)) {
				// revealCardOne sets matchOne before its first yield, so a click on any later
				// frame counts as the second pick.
				if (!matchOne) {
					StartCoroutine(revealCardOne());
					
				} else {
					// Waiting here means clicks made during the comparison are not seen, since
					// GetMouseButtonDown is true only on the press frame.
					yield return StartCoroutine(revealCardTwo());
					
					if (cardsLeft == 0) {
						yield return StartCoroutine(gameWon());
					}
				} 
				
			}
			
			

			yield return null;
			
		}
	}
}

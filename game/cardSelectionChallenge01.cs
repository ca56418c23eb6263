/*
 * Runs a timed pair-matching round. Each left click raycasts from the main camera: the first card
 * hit is flipped into matchOne and the second into matchTwo. Equal names remove both cards, and
 * unequal names flip both back. A once-per-second call counts timeLeft down, and Update starts the
 * loss at zero. The win fires when cardsLeft reaches zero, and Escape reloads the challenge scene.
 */
using UnityEngine;
using System.Collections;

public class cardSelectionChallenge01 : MonoBehaviour {
	
	// Init variables to trigger raycast and return hit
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
	/// <summary>
	/// Starts at 20 and drops by 2 per match, so ten matches end the round.
	/// </summary>
	public int cardsLeft = 20;
	public int timeLeft = 180;

    private GameObject thisShadowPlaneOne;
    private GameObject thisShadowPlaneTwo;
	public object findShadowPlane;

	public void Start() {
		// First call comes after 1 second, then every second, each taking one second off timeLeft.
		InvokeRepeating("timmer", 1, 1);
	}

	public IEnumerator revealCardOne() {
		matchOne = hit.transform.gameObject;
		matchOne.animation.Play("reveal");
		cardFlipUp.Play();
		yield return new WaitForSeconds(0.1f);
		yield return new WaitForSeconds (matchOne.animation["reveal"].length);
	}
	
	public IEnumerator revealCardTwo() {
		matchTwo = hit.transform.gameObject;
		matchTwo.animation.Play("reveal");
		cardFlipUp.Play();
		yield return new WaitForSeconds(0.1f);
		// Clicking the already revealed first card again skips all of this, so matchOne stays set
		// and the next click still counts as the second card.
		if(matchOne != matchTwo) {
			matchTwo.animation.Play("reveal");
			yield return new WaitForSeconds(0.1f);
			yield return new WaitForSeconds (hit.transform.gameObject.animation.clip.length);
			if(matchOne.name == matchTwo.name) {
				yield return new WaitForSeconds(0.1f);
				Destroy(matchOne);
				Destroy(matchTwo);
				cardsLeft -= 2;
				// Destroy is deferred to the end of the frame, so both cards' positions can still
				// be read for the poofs.
				GameObject poofOne = (GameObject)Instantiate(particlePoof, matchOne.transform.position, Quaternion.identity);
				GameObject poofTwo = (GameObject)Instantiate(particlePoof, matchTwo.transform.position, Quaternion.identity);
				matchSound.Play();
				Destroy(poofOne, 0.2f);
				Destroy(poofTwo, 0.2f);
			}
			else {
				yield return new WaitForSeconds(0.1f);
				matchOne.animation.Play("hide");
				matchTwo.animation.Play("hide");
				cardFlipDown.Play();
				yield return new WaitForSeconds (matchTwo.animation["hide"].length / 2);
			}
			// Clearing both lets the next click start a new pair.
			matchOne = null;
			matchTwo = null;
		}
	}

	public void gameWon() {
		winGUI.gameObject.active = true;
		matchSound.pitch = 0.5f;
		matchSound.Play();
		Destroy(this);
		StartCoroutine(nextLevel());
	}

	public IEnumerator nextLevel() {
		yield return new WaitForSeconds(2.1f);
		Application.LoadLevel("challengeTestScene");
	}

	public IEnumerator gameLost() {
		timeLeft = 0;
		loseGUI.gameObject.active = true;
		yield return new WaitForSeconds(0f);
		Destroy(this);
	}

	public void Update () {
        if(Input.GetKey(KeyCode.Escape)) {
            Application.LoadLevel("challengeTestScene");
        }
		if(timeLeft <= 0) {
			StartCoroutine(gameLost());
		}
	}
	
	public void timmer() {
		if(timeLeft > 0) {
			timeLeft--;
			// Shows the raw second count after "00:", e.g. 45 gives "00:45".
			timeGUI.text = "00:" + timeLeft;
		}
		else {
			timeLeft = 0;
		}
	}

	public IEnumerator Main() {
		while(true) {

                        // Creates a ray starting from the main camera
                        Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
                        
                        if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit, 100)) {
								// A null matchOne means no card is face up, so this click picks
								// the first card.
								if(!matchOne) {
									StartCoroutine(revealCardOne());
								}
								else {
									// Waiting here means later clicks are not handled until the
									// pair is resolved.
									yield return StartCoroutine(revealCardTwo());
									if(cardsLeft == 0) {
										gameWon();
									}
								}
                    
						}
                        yield return null;
                }
        }
}

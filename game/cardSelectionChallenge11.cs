using UnityEngine;
using System.Collections;

public class cardSelectionChallenge11 : MonoBehaviour
{
	//public variables Inspector
	public RaycastHit hit;
	public GameObject particlePoof;
	public AudioSource matchSound;
	public AudioSource cardFlipUp;
	public AudioSource cardFlipDown;
	public GUIText timeGUI;
	public GameObject winGUI;
	public GameObject loseGUI;
	
	//to track card selection by player
	public GameObject matchOne;
	public GameObject matchTwo;
	
	private GameObject thisShadowPlaneOne;
	private GameObject thisShadowPlaneTwo;
	
	public object findShadowPlane;

	//number of cards left
	public int cardsLeft = 20;
	//time for memory test
	public int timeLeft = 180 ;
	

	public void Start() {
		// The first tick comes after 1 second and then every second, so the default 180 runs for
		// about three minutes.
		InvokeRepeating("timmer", 1,1);
	}

	//reveal card one
	public IEnumerator revealCardOne() {
		matchOne = hit.transform.gameObject;

		
		findShadowPlane = matchOne.transform.parent.gameObject.GetComponentsInChildren(typeof(Transform));
		foreach (object shadowPlane in (IEnumerable)findShadowPlane) {
			Transform shadowPlaneRef = shadowPlane as Transform;
			if(shadowPlaneRef.gameObject.name == "shadowPlane(Clone)"){
				thisShadowPlaneOne = shadowPlaneRef.gameObject;
			}
		}

		matchOne.animation.Play("reveal");
		cardFlipUp.Play();
		yield return new WaitForSeconds(0.1f);
		yield return new WaitForSeconds(matchOne.animation["reveal"].length);

	}
	
	//reveal card two
	public IEnumerator revealCardTwo() {
		matchTwo = hit.transform.gameObject;
		
		findShadowPlane = matchTwo.transform.parent.gameObject.GetComponentsInChildren(typeof(Transform));

		matchTwo.animation.Play("reveal");
		cardFlipUp.Play();
		yield return new WaitForSeconds(0.1f);

		// if you double click the same card it won't work, 
		//  used to be a "bug", but now it's a feature ;-)
		if(matchOne == matchTwo) {
				yield break;
		}

		matchTwo.animation.Play("reveal");
		yield return new WaitForSeconds(0.1f);
		
		// Main is suspended here, so hit still refers to the second card and this waits for its
		// own clip.
		yield return new WaitForSeconds(hit.transform.gameObject.animation.clip.length);

		//compare the two cards
		if(matchOne.name == matchTwo.name) {
			//found a match, so play match effects
			yield return new WaitForSeconds(0.1f);

			//remove from game
			GameObject.Destroy (matchOne);
			GameObject.Destroy (matchTwo);
			// The count drops by two per pair: the default 20 cards take 10 matches to reach the 0
			// that Main checks for the win.
			cardsLeft = cardsLeft - 2;

			//create poof lights and sound when match made
			var poofOne = Instantiate(particlePoof, matchOne.transform.position, Quaternion.identity);
			var poofTwo = Instantiate(particlePoof, matchTwo.transform.position, Quaternion.identity);
			matchSound.Play();

			//cleanup
			GameObject.Destroy (poofOne,0.1f);
			GameObject.Destroy (poofTwo,0.1f);
		} 
		else {
			//if no match, hide both cards again
			yield return new WaitForSeconds(0.1f);
			matchOne.animation.Play("hide");
			matchTwo.animation.Play("hide");
			cardFlipDown.Play();
			// Only half the hide clip is awaited before the selection is cleared, so the next
			// click can start sooner.
			yield return new WaitForSeconds(matchTwo.animation["hide"].length / 2);
		}

		matchOne = null;
		matchTwo = null;
	}
	
	public IEnumerator gameWon() {
		//win ani/sound plays
		winGUI.gameObject.active = true;
		matchSound.pitch = 0.5f;
		matchSound.Play();
		yield return new WaitForSeconds(0);
		
		Destroy(this);
		yield return StartCoroutine(nextLevel());
	}
	
	public IEnumerator nextLevel() {
		// The delay gives the win message and sound time to play before the scene is replaced.
		yield return new WaitForSeconds(2.1f);
		Application.LoadLevel("challengeTestScene");
	}

	public IEnumerator gameLost() {
		timeLeft = 0;
		loseGUI.gameObject.active = true;
		yield return new WaitForSeconds(0);
		Destroy(this);
	}

	public void Update () {
		if (Input.GetKey(KeyCode.Escape)) { 
			Application.LoadLevel("challengeTestScene");
		}

		if (timeLeft <= 0) {
			StartCoroutine (gameLost());
		}

	}
	
	public void timmer()
	{
		if (timeLeft > 0)
		{
			timeLeft--;
			// For example, timeLeft 45 shows "00:45".
			timeGUI.text = "00:" + timeLeft;
		} 
		else 
		{
		   timeLeft = 0;
		}
	}

	
	public IEnumerator Main() {
		while(true){
			//create a ray and raycast from the mouse click...
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

			//on MouseClick if within 100 distance
			if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit, 100)) {
				// A UnityEngine.Object tests false when it is null or destroyed, so this branch
				// runs while no first card is held.
				if(!matchOne){
					StartCoroutine (revealCardOne());
				}
				else {

					//now that we have previous card as matchOne, compare second
					yield return StartCoroutine (revealCardTwo());
					if(cardsLeft == 0) {
						yield return StartCoroutine (gameWon());
					}
				}

			}
			yield return null;
		}
	}

}

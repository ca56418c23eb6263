/*
 * Runs a click-to-match card game. Main polls the mouse each frame and raycasts a left click into
 * the shared hit field. It passes the card to revealCardOne or, when matchOne is already set,
 * waits on revealCardTwo. Equal GameObject names count as a match, which removes both cards with a
 * particle puff and takes two from cardsLeft; otherwise both flip back face down. Once cardsLeft
 * hits zero, gameWon shows the win GUI and nextLevel loads "nextScenevehicle8" 2.1 seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class cardSelectionVehicle4 : MonoBehaviour {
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
	/// Twenty cards means ten matches before Main sees exactly zero and starts gameWon.
	/// </summary>
	public int cardsLeft = 20;
	
	public void Start () {
	}

	// Reveal cards inside of a coroutine, the card will perform an animation
	// and play a noise once it is clicked on
	public IEnumerator revealCardOne() {
	
		matchOne = hit.transform.gameObject;
		findShadowPlane = matchOne.transform.parent.gameObject.GetComponentsInChildren(typeof(Transform));

		foreach (Transform shadowPlane in (IEnumerable)findShadowPlane)
		{
			if (shadowPlane.gameObject.name == "shadowPlane(Clone)")
			{	thisShadowPlaneOne = shadowPlane.gameObject;
			}
		}

		matchOne.animation.Play("reveal");
		cardFlipUp.Play();
		yield return new WaitForSeconds(0.2f);
		yield return new WaitForSeconds(matchOne.animation["reveal"].length);
	}
	
	public IEnumerator revealCardTwo() {
		
		matchTwo = hit.transform.gameObject;
		findShadowPlane = matchTwo.transform.parent.gameObject.GetComponentsInChildren(typeof(Transform));

		matchTwo.animation.Play("reveal");
		cardFlipUp.Play();
		yield return new WaitForSeconds(0.2f);
		
		// Backing out keeps matchOne and matchTwo set, so another click is treated as a second
		// pick.
		if (matchOne == matchTwo)
			yield break; // backout if you click the same card
		
		matchTwo.animation.Play("reveal");
		yield return new WaitForSeconds(0.2f);
		yield return new WaitForSeconds(hit.transform.gameObject.animation.clip.length);
		
		if (matchOne.name == matchTwo.name) //card matching
		{
			yield return new WaitForSeconds(0.2f); //gives a short wait if proper matches up
			Destroy(matchOne);
			Destroy(matchTwo);
			cardsLeft -= 2;

			// Runs after Destroy on the cards, which only takes effect at frame end, so their
			// positions are still readable.
			GameObject poofOne = (GameObject)Instantiate(particlePoof,
											matchOne.transform.position, Quaternion.identity);
			GameObject poofTwo = (GameObject)Instantiate(particlePoof,
											matchTwo.transform.position, Quaternion.identity);

			matchSound.Play();
			Destroy(poofOne, 0.2f);
			Destroy(poofTwo, 0.2f);
		
		}
		else	//cards not matching
		{
			yield return new WaitForSeconds(0.1f);
			matchOne.animation.Play("hide");
			matchTwo.animation.Play("hide");
			cardFlipDown.Play();
			// Waits half the hide clip, e.g. 0.5 seconds for a 1-second clip.
			yield return new WaitForSeconds(matchTwo.animation["hide"].length/2);
		}

		matchOne = null;
		matchTwo = null;
	}

	public IEnumerator gameWon() {
		winGUI.gameObject.active = true;
		matchSound.pitch = 0.5f;
		matchSound.Play();
		yield return StartCoroutine(nextLevel());
	}
	
	public IEnumerator nextLevel () {
		yield return new WaitForSeconds(2.1f);
		Application.LoadLevel("nextScenevehicle8");

	}

	public IEnumerator gameLost() {
	
		loseGUI.gameObject.active = true;
		
		yield return new WaitForSeconds(3);
		Destroy(this);
	}

	public void Update () {
		// GetKey is true on every frame Escape is held, each time loading scene index 0.
		if (Input.GetKey(KeyCode.Escape))
			Application.LoadLevel(0);
	}

	public IEnumerator Main () {
		while (true) {		
		
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Input.GetMouseButtonDown(0))
			{
				if (Physics.Raycast(ray, out hit, 100))
				{
					if (matchOne)
					{
						// Awaited, so clicks during the second reveal are not read; the win check
						// runs only afterwards.
						yield return StartCoroutine(revealCardTwo());
						if (cardsLeft == 0)
						{
							yield return StartCoroutine(gameWon());
						}
					}
					else
						StartCoroutine(revealCardOne());
					
				}
			}			
				
			yield return null; //wait one frame
		}
	}

}

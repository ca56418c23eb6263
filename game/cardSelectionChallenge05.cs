/*
 * Runs a timed card-matching round. A timer repeating once a second counts timeLeft down from 180,
 * while the Main loop raycasts each left click onto a card and hands it to revealCardOne or
 * revealCardTwo. These two coroutines share matchOne and matchTwo as the open pair and compare the
 * two cards' object names. A matched pair is removed and cardsLeft drops by two. When cardsLeft
 * reaches 0 the win sequence reloads challengeTestScene; when timeLeft reaches 0 Update shows the
 * loss screen, and Escape reloads the scene at any time.
 */
using UnityEngine;
using System.Collections;

public class cardSelectionChallenge05 : MonoBehaviour 
{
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
	/// Each match subtracts 2, so 20 means 10 pairs, and only an exact 0 starts the win.
	/// </summary>
	public int cardsLeft = 20;
	public int timeLeft = 180;

	public void Start () 
	{
    	// Calls timmer by name after a 1 second delay and then once every second.
    	InvokeRepeating("timmer", 1, 1);
	}
	public IEnumerator revealCardOne () 
	{
		matchOne = hit.transform.gameObject;
		findShadowPlane = matchOne.transform.parent.gameObject.GetComponentsInChildren(typeof(Transform));
		foreach (Transform shadowPlane in (IEnumerable)findShadowPlane)
		{
			if (shadowPlane.gameObject.name == "shadowPlane(Clone)")
			{
				thisShadowPlaneOne = shadowPlane.gameObject;
			}
		}
		matchOne.animation.Play("reveal");
		cardFlipUp.Play();
		yield return new WaitForSeconds(0.1f);		
		yield return new WaitForSeconds(matchOne.animation["reveal"].length);
	}
	public IEnumerator revealCardTwo () 
	{	
		matchTwo = hit.transform.gameObject;
		findShadowPlane = matchTwo.transform.parent.gameObject.GetComponentsInChildren(typeof(Transform));
		foreach (Transform shadowPlane in (IEnumerable)findShadowPlane)
		{
			if (shadowPlane.gameObject.name == "shadowPlane(Clone)")
			{
			}
		}
		matchTwo.animation.Play("reveal");
		cardFlipUp.Play();
		yield return new WaitForSeconds(0.1f);
		
		// A second click on the open card stops here without clearing matchOne, so the next click
		// is still compared against it.
		if (matchOne == matchTwo) yield break;
				
		matchTwo.animation.Play("reveal");
		yield return new WaitForSeconds(0.1f);
		
		yield return new WaitForSeconds(hit.transform.gameObject.animation.clip.length);
		
		if (matchOne.name == matchTwo.name) 
		{
			yield return new WaitForSeconds(0.1f);
			// Destroy takes effect at the end of the frame, so the positions read below for the
			// particle effects are still valid.
			Destroy (matchOne);
			Destroy (matchTwo);
			cardsLeft = cardsLeft - 2;	
			GameObject poofOne = Instantiate (particlePoof, matchOne.transform.position, Quaternion.identity) as GameObject;
			GameObject poofTwo = Instantiate (particlePoof, matchTwo.transform.position, Quaternion.identity) as GameObject;
			matchSound.Play();
			Destroy(poofOne, 0.1f);
			Destroy(poofTwo, 0.1f);				
		}
		else 
		{
			yield return new WaitForSeconds(0.1f);
			matchOne.animation.Play("hide");
			matchTwo.animation.Play("hide");
			cardFlipDown.Play();
			yield return new WaitForSeconds(matchTwo.animation["hide"].length / 2);	
		}
		// Clearing both fields makes the next click in Main start a new pair through
		// revealCardOne.
		matchOne = null;
		matchTwo = null;
	}
	public IEnumerator gameWon () 
	{
		winGUI.gameObject.active = true;
		matchSound.pitch = 0.5f;
		matchSound.Play();
		yield return new WaitForSeconds(0);
		Destroy (this);
    	yield return StartCoroutine(nextLevel());
	}
    public IEnumerator nextLevel() 
    {
    	yield return new WaitForSeconds(2.1f);
    	Application.LoadLevel("challengeTestScene");
    }
	public IEnumerator gameLost () 
	{	
		timeLeft = 0;
		loseGUI.gameObject.active = true;
		yield return new WaitForSeconds(0);
		Destroy (this);
	}
	public void Update() 
	{
		if (Input.GetKey(KeyCode.Escape)) Application.LoadLevel("challengeTestScene");
		// timmer holds timeLeft at 0 once time runs out, so this check passes on every frame until
		// gameLost removes the component.
		if (timeLeft <= 0)  StartCoroutine(gameLost());
	}
	public void timmer() 
	{
		if (timeLeft >0)
		{
			timeLeft--;
			// For example, 180 becomes 179 and the text shows "00:179".
			timeGUI.text = "00:" + timeLeft;
		}
		else timeLeft = 0;
	}
	public IEnumerator Main () 
	{
		while (true) 
		{ 
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			if (Input.GetMouseButtonDown(0) && Physics.Raycast (ray, out hit, 100))
			{
				// This call is not awaited, so Main keeps polling; because matchOne is set at
				// once, the next click goes to revealCardTwo even during the reveal animation.
				if(!matchOne) StartCoroutine(revealCardOne());
				else 
				{
					// Main waits here, so clicks made while the pair is compared, hidden or
					// removed are not read.
					yield return StartCoroutine(revealCardTwo());
					if (cardsLeft == 0) yield return StartCoroutine(gameWon());
				}	
			}
			yield return null;
		}
	}
}

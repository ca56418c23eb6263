/*
 * Runs a card-matching game: Main checks each frame for a left click that hits a card. The first
 * card picked is revealed by revealCardOne, which Main does not wait for; the second is revealed
 * by revealCardTwo, which Main does wait for. Cards with the same name are destroyed with a puff
 * and a sound; otherwise both play "hide". The shared hit field passes each click's target to the
 * reveal that runs. When cardsLeft reaches zero, gameWon shows the win object and loads the next
 * scene.
 */
using UnityEngine;
using System.Collections;

public class cardSelectionVehicle8 : MonoBehaviour {

	public RaycastHit	hit;
	public	GameObject particlePoof;
	public	AudioSource matchSound;
	public AudioSource cardFlipUp;
	public AudioSource cardFlipDown;
	public GameObject winGUI;
	public GUITexture loseGUI;
	public GameObject matchOne;
	public GameObject matchTwo;
	
	private GameObject thisShadowPlaneOne;
	private GameObject thisShadowPlaneTwo;
	public	object findShadowPlane;
	/// <summary>
	/// Each match subtracts two, so starting from 20, ten matches bring it to zero, and that
	/// triggers gameWon in Main.
	/// </summary>
	public int cardsLeft = 20;
	
	
	
	void Start () {
	
		if (Screen.width > 320 ){
			

		}

	}
	
	
	
	IEnumerator revealCardOne () {
	
		matchOne = hit.transform.gameObject;
		findShadowPlane = matchOne.transform.parent.gameObject.GetComponentsInChildren(typeof(Transform));
		
		
		foreach( Transform shadowPlane in (IEnumerable)findShadowPlane){

			if(shadowPlane.gameObject.name == "shadowPlane(Clone)"){
				thisShadowPlaneOne = shadowPlane.gameObject;
			
			}
		}
	
		matchOne.animation.Play("reveal");
		cardFlipUp.Play();
		
		
		yield return new WaitForSeconds(0.2f);
	
		yield return new WaitForSeconds(matchOne.animation ["reveal"].length);
		
	}
	
	IEnumerator revealCardTwo () {
	
		matchTwo = hit.transform.gameObject;
		findShadowPlane = matchTwo.transform.parent.gameObject.GetComponentsInChildren(typeof(Transform));
		
		
		foreach( Transform shadowPlane in (IEnumerable)findShadowPlane){
		
			if(shadowPlane.gameObject.name == "shadowPlane(Clone)"){
				
			}
		}
	
	
		matchTwo.animation.Play("reveal");
		
		cardFlipUp.Play();
		
		
		yield return new WaitForSeconds(0.2f);
		
		// Clicking the same card twice ends here with both fields still set, so the next click
		// still goes to revealCardTwo.
		if (matchOne == matchTwo){
			yield break;
		}
	
		matchTwo.animation.Play("reveal");
		

		yield return new WaitForSeconds(0.2f);	
		
		yield return new WaitForSeconds(hit.transform.gameObject.animation.clip.length);
	
		// Two cards count as a pair only if their GameObjects have the same name.
		if(matchOne.name == matchTwo.name){
			
			yield return new WaitForSeconds(0.2f);
			Destroy(matchOne);

			Destroy(matchTwo);

			cardsLeft -= 2;

			GameObject poofOne = (GameObject)Instantiate(particlePoof, matchOne.transform.position,  Quaternion.identity);

			GameObject poofTwo = (GameObject)Instantiate(particlePoof, matchTwo.transform.position,  Quaternion.identity);

			matchSound.Play();

			Destroy(poofOne, 0.2f);	
			
			Destroy(poofTwo, 0.2f);

		}else{
			yield return new WaitForSeconds(0.1f);
			matchOne.animation.Play("hide");
			matchTwo.animation.Play("hide");
			cardFlipDown.Play();
			yield return new WaitForSeconds(matchTwo.animation ["hide"].length/2);
		}
		
		// Clearing both fields lets the next click start a new pair through revealCardOne.
		matchOne = null;
		matchTwo = null;
	
	}
	IEnumerator gameWon () {
		winGUI.gameObject.active = true;
		matchSound.pitch = 0.5f;
		matchSound.Play();
		yield return StartCoroutine( nextLevel() );
	}
	
	IEnumerator nextLevel () {
		yield return new WaitForSeconds(2.1f);
		Application.LoadLevel("nextScenevehicle12");	
		
	}

		IEnumerator gameLost () {
			loseGUI.gameObject.active = true;
			yield return new WaitForSeconds(3);
			Destroy(this);
		}
	
	void Update () {
		// Escape loads the scene at build index 0.
		if (Input.GetKey(KeyCode.Escape)) {Application.LoadLevel(0);}
	}
	IEnumerator Main() {
		while (true) {
			
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			if( Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit, 100) ){
				
				// A null or destroyed matchOne means no card is waiting for its partner.
				if(!matchOne){
					
					StartCoroutine( revealCardOne() );	
					
				}else{
					
					yield return StartCoroutine( revealCardTwo() );	
					
					if(cardsLeft == 0){
						
						yield return StartCoroutine( gameWon() );	
					
					}
					
				}
				
			}
			
			yield return null;
		}

}
}

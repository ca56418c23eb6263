/*
 * Drives a card-matching round from mouse clicks: Main raycasts on each left click, revealCardOne
 * flips the first card and revealCardTwo flips the second and compares them by GameObject name.
 * State passes through the shared fields hit, matchOne and matchTwo, and matchOne being null means
 * the next click begins a pair. Each matched pair is destroyed and takes 2 from cardsLeft, and at
 * zero gameWon shows the win GUI before nextLevel loads "nextSceneLetter12".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class cardSelectionLetter8 : MonoBehaviour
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


	public cardSelectionLetter8()
	{
		// Ten pairs of cards; after ten matches 20 − 2×10 leaves 0 and the game is won.
		cardsLeft = 20;
	}


	public virtual void Start()
	{
		if (Screen.width > 320)
		{
		}
	}


	public virtual IEnumerator revealCardOne()
	{
		matchOne = hit.transform.gameObject;
		// The search covers the parent and all its children, and the last one named
		// "shadowPlane(Clone)" ends up in thisShadowPlaneOne.
		findShadowPlane = matchOne.transform.parent.gameObject.GetComponentsInChildren(typeof(Transform));
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(findShadowPlane);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Transform))
				current = RuntimeServices.Coerce(current, typeof(Transform));
			Transform shadowPlane = (Transform)current;
			if (shadowPlane.gameObject.name == "shadowPlane(Clone)")
			{
				thisShadowPlaneOne = shadowPlane.gameObject;
				UnityRuntimeServices.Update(enumerator, shadowPlane);
			}
		}
		matchOne.animation.Play("reveal");
		cardFlipUp.Play();
		// Waits 0.2 s plus the reveal clip; Main does not await this, so the second pick can start
		// meanwhile.
		yield return new WaitForSeconds(0.2f);
		yield return new WaitForSeconds(matchOne.animation["reveal"].length);
	}


	public virtual IEnumerator revealCardTwo()
	{
		matchTwo = hit.transform.gameObject;
		findShadowPlane = matchTwo.transform.parent.gameObject.GetComponentsInChildren(typeof(Transform));
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(findShadowPlane);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Transform))
				current = RuntimeServices.Coerce(current, typeof(Transform));
			Transform shadowPlane = (Transform)current;
			if (shadowPlane.gameObject.name == "shadowPlane(Clone)")
			{
			}
		}
		matchTwo.animation.Play("reveal");
		cardFlipUp.Play();
		yield return new WaitForSeconds(0.2f);
		// Picking the same card twice stops here and leaves matchOne set, so the next click is
		// treated as the second pick again.
		if (matchOne == matchTwo)
			yield break;
		matchTwo.animation.Play("reveal");
		yield return new WaitForSeconds(0.2f);
		// hit is unchanged here because Main performs no raycast while it awaits this coroutine.
		yield return new WaitForSeconds(hit.transform.gameObject.animation.clip.length);
		// Two cards match when their GameObject names are equal.
		if (matchOne.name == matchTwo.name)
		{
			yield return new WaitForSeconds(0.2f);
			// Destruction is deferred to the end of the frame, so the card transforms can still
			// supply the particle positions.
			UnityEngine.Object.Destroy(matchOne);
			UnityEngine.Object.Destroy(matchTwo);
			cardsLeft -= 2;
			GameObject poofOne = (GameObject)UnityEngine.Object.Instantiate(particlePoof, matchOne.transform.position, Quaternion.identity);
			GameObject poofTwo = (GameObject)UnityEngine.Object.Instantiate(particlePoof, matchTwo.transform.position, Quaternion.identity);
			matchSound.Play();
			UnityEngine.Object.Destroy(poofOne, 0.2f);
			UnityEngine.Object.Destroy(poofTwo, 0.2f);
		}
		else
		{
			yield return new WaitForSeconds(0.1f);
			matchOne.animation.Play("hide");
			matchTwo.animation.Play("hide");
			cardFlipDown.Play();
			yield return new WaitForSeconds(matchTwo.animation["hide"].length / 2);
		}
		// Resetting both picks lets the next click begin a new pair.
		matchOne = null;
		matchTwo = null;
	}


	public virtual IEnumerator gameWon()
	{
		winGUI.gameObject.active = true;
		matchSound.pitch = 0.5f;
		matchSound.Play();
		yield return StartCoroutine_Auto(nextLevel());
	}


	public virtual IEnumerator nextLevel()
	{
		// Leaves the win screen up for 2.1 s before loading the next scene.
		yield return new WaitForSeconds(2.1f);
		Application.LoadLevel("nextSceneLetter12");
	}


	public virtual IEnumerator gameLost()
	{
		loseGUI.gameObject.active = true;
		yield return new WaitForSeconds(3);
		UnityEngine.Object.Destroy(this);
	}


	public virtual void Update()
	{
		// Loads the first scene in the build settings while Escape is held.
		if (Input.GetKey(KeyCode.Escape))
			Application.LoadLevel(0);
	}


	public virtual IEnumerator Main()
	{
		for (;;)
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			// A pick needs a left-button press whose ray hits a collider within 100 units.
			if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit, 100))
			{
				if (null == (matchOne))
				{
					StartCoroutine_Auto(revealCardOne());
				}
				else
				{
					// New picks wait until this pair is matched or hidden.
					yield return StartCoroutine_Auto(revealCardTwo());
					if (cardsLeft == 0)
					{
						yield return StartCoroutine_Auto(gameWon());
					}
				}
			}
			yield return null;
		}
	}
}

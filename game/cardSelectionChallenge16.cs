/*
 * A Unity card-matching challenge. Main polls each frame for a left click, raycasts from the
 * camera, and sends the first hit card to revealCardOne and the next to revealCardTwo, which
 * compares the two cards by GameObject name. The shared hit, matchOne and matchTwo fields carry
 * the selection between these coroutines. A repeating timmer call counts timeLeft down each
 * second, and Update starts gameLost when it reaches zero. Clearing every card starts gameWon and
 * then a delayed scene load, and Escape loads challengeTestScene at any time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class cardSelectionChallenge16 : MonoBehaviour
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

	public int cardsLeft;

	public int timeLeft;

	/// <summary>
	/// Each match subtracts two from twenty, so cardsLeft reaches zero once ten pairs are gone; the
	/// 180 seconds are counted down by timmer.
	/// </summary>
	public cardSelectionChallenge16()
	{
		cardsLeft = 20;
		timeLeft = 180;
	}

	public virtual void Start()
	{
		// The first tick comes after one second and then repeats every second until gameWon
		// cancels it.
		InvokeRepeating("timmer", 1.0f, 1.0f);
	}

	public virtual IEnumerator revealCardOne()
	{
		matchOne = hit.transform.gameObject;
		// Searches everything under the card's parent for an object named "shadowPlane(Clone)" and
		// keeps the last one found; Coerce handles elements that are not typed as Transform.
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
		// The short wait plus the clip length keeps this coroutine running until the flip
		// finishes, though Main does not wait for it.
		yield return new WaitForSeconds(0.1f);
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
		yield return new WaitForSeconds(0.1f);
		// Clicking the same card twice ends here with matchOne still set, so the next click is
		// again handled as the second pick.
		if (matchOne == matchTwo) yield break;
		matchTwo.animation.Play("reveal");
		yield return new WaitForSeconds(0.1f);
		yield return new WaitForSeconds(hit.transform.gameObject.animation.clip.length);
		// Cards pair by identical GameObject names.
		if (matchOne.name == matchTwo.name)
		{
			yield return new WaitForSeconds(0.1f);
			UnityEngine.Object.Destroy(matchOne);
			UnityEngine.Object.Destroy(matchTwo);
			// After the tenth match, 20 - 2*10 = 0, so Main then starts gameWon.
			cardsLeft -= 2;
			GameObject poofOne = (GameObject)UnityEngine.Object.Instantiate(particlePoof, matchOne.transform.position, Quaternion.identity);
			GameObject poofTwo = (GameObject)UnityEngine.Object.Instantiate(particlePoof, matchTwo.transform.position, Quaternion.identity);
			matchSound.Play();
			UnityEngine.Object.Destroy(poofOne, 0.1f);
			UnityEngine.Object.Destroy(poofTwo, 0.1f);
		}
		else
		{
			yield return new WaitForSeconds(0.1f);
			matchOne.animation.Play("hide");
			matchTwo.animation.Play("hide");
			cardFlipDown.Play();
			// Waiting only half the hide clip lets input resume while the cards are still turning.
			yield return new WaitForSeconds(matchTwo.animation["hide"].length/2);
		}
		// Clearing both selections puts Main back into first-pick mode.
		matchOne = null;
		matchTwo = null;
	}

	public virtual IEnumerator gameWon()
	{
		winGUI.gameObject.active = true;
		matchSound.pitch = 0.5f;
		matchSound.Play();
		yield return new WaitForSeconds(0f);
		timeGUI.active = false;
		CancelInvoke("timmer");
		yield return StartCoroutine_Auto(nextLevel());
	}

	public virtual IEnumerator nextLevel()
	{
		// The win screen stays up for 90 seconds before the scene changes.
		yield return new WaitForSeconds(90f);
		Application.LoadLevel("challengeTestScene");
	}

	public virtual IEnumerator gameLost()
	{
		timeLeft = 0;
		loseGUI.gameObject.active = true;
		yield return new WaitForSeconds(0f);
		// Destroying the component stops Update, its coroutines and the repeating timmer call.
		UnityEngine.Object.Destroy(this);
	}

	public virtual void Update()
	{
		if (Input.GetKey(KeyCode.Escape))
		{
			Application.LoadLevel("challengeTestScene");
		}
		// Update polls every frame, so gameLost can start again on each frame until the component
		// is destroyed.
		if (timeLeft <= 0)
		{
			StartCoroutine_Auto(gameLost());
		}
	}

	public virtual void timmer()
	{
		if (timeLeft > 0)
		{
			timeLeft--;
			// Prints the raw seconds after a fixed prefix, so 75 seconds shows as 00:75.
			timeGUI.text = RuntimeServices.op_Addition("00:", timeLeft);
		}
		else
		{
			timeLeft = 0;
		}
	}

	public virtual IEnumerator Main()
	{
		while (true)
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit, 100f))
			{
				// The first pick is not awaited but the second is, so clicks are ignored during
				// the comparison.
				if (!matchOne)
				{
					StartCoroutine_Auto(revealCardOne());
				}
				else
				{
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

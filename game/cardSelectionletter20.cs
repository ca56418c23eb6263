/*
 * Plays a memory card game driven by clicks: Main raycasts from the mouse on each left click,
 * revealCardOne shows the first card and revealCardTwo shows the second, then matches them by
 * GameObject name. The shared fields hit, matchOne and matchTwo link these steps, with a null
 * matchOne meaning the next click opens a pair. Matched cards are destroyed and lower cardsLeft by
 * 2; at zero gameWon shows the win GUI and, after 3 s plus 5 s in nextLevel, "mainScene" loads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class cardSelectionletter20 : MonoBehaviour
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


	public cardSelectionletter20()
	{
		// Ten pairs: each match removes 2, so the tenth match leaves 0 and triggers the win.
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
		// GetComponentsInChildren also returns the parent's own Transform; the last object named
		// "shadowPlane(Clone)" is stored in thisShadowPlaneOne.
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
		// Main starts this coroutine without waiting, so the next click can come during the
		// reveal.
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
		// Re-clicking the first card returns here with matchOne kept, so the following click is
		// again a second pick.
		if (matchOne == matchTwo)
			yield break;
		matchTwo.animation.Play("reveal");
		yield return new WaitForSeconds(0.2f);
		// hit still points at the second card because Main is paused on this coroutine and does no
		// raycast.
		yield return new WaitForSeconds(hit.transform.gameObject.animation.clip.length);
		// Matching compares only the two GameObject names.
		if (matchOne.name == matchTwo.name)
		{
			yield return new WaitForSeconds(0.2f);
			// Destroy is deferred until after this frame, so the transforms still give the
			// particle positions.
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
		// With both picks cleared, the next click starts a fresh pair.
		matchOne = null;
		matchTwo = null;
	}


	public virtual IEnumerator gameWon()
	{
		winGUI.gameObject.active = true;
		matchSound.pitch = 0.5f;
		matchSound.Play();
		// Together with the 5 s in nextLevel, the win screen stays up for 8 s before "mainScene"
		// loads.
		yield return new WaitForSeconds(3);
		yield return StartCoroutine_Auto(nextLevel());
	}


	public virtual IEnumerator nextLevel()
	{
		yield return new WaitForSeconds(5);
		Application.LoadLevel("mainScene");
	}


	public virtual IEnumerator gameLost()
	{
		loseGUI.gameObject.active = true;
		yield return new WaitForSeconds(3);
		UnityEngine.Object.Destroy(this);
	}


	public virtual void Update()
	{
		// Holding Escape loads scene 0, the first in the build settings.
		if (Input.GetKey(KeyCode.Escape))
			Application.LoadLevel(0);
	}


	public virtual IEnumerator Main()
	{
		for (;;)
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			// Only left presses whose ray hits a collider within 100 units become picks.
			if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit, 100))
			{
				if (null == (matchOne))
				{
					StartCoroutine_Auto(revealCardOne());
				}
				else
				{
					// Blocks further picks until this pair is resolved.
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

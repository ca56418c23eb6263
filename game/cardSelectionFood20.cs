/*
 * Drives a pair-matching round. Main turns each raycast click into either a first pick
 * (revealCardOne) or a second pick (revealCardTwo). The second pick compares names with the first:
 * a matching pair is destroyed and a mismatch plays the hide animation. Shared fields hold the
 * selections and the last hit. When cardsLeft hits zero, gameWon shows the win GUI and eventually
 * loads "mainScene".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class cardSelectionFood20 : MonoBehaviour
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
	/// <summary>
	/// Counts cards still on the table; each matched pair subtracts two, so 20 needs ten matches.
	/// </summary>
	public int cardsLeft = 20;

	public virtual void Start()
	{
		if (Screen.width > 320)
		{
		}
	}

	public virtual IEnumerator revealCardOne()
	{
		matchOne = this.hit.transform.gameObject;
		// Looks through the card's siblings and their children for "shadowPlane(Clone)", storing
		// it in thisShadowPlaneOne.
		this.findShadowPlane = matchOne.transform.parent.gameObject.GetComponentsInChildren(typeof(Transform));
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.findShadowPlane);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Transform))
			{
				current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Transform));
			}
			Transform shadowPlane = (Transform)current;
			if (shadowPlane.gameObject.name == "shadowPlane(Clone)")
			{
				thisShadowPlaneOne = shadowPlane.gameObject;
				UnityRuntimeServices.Update(enumerator, shadowPlane);
			}
		}
		matchOne.animation.Play("reveal");
		this.cardFlipUp.Play();
		yield return new WaitForSeconds(0.2f);
		// Adds the reveal clip's length to the initial 0.2 s pause.
		yield return new WaitForSeconds(matchOne.animation["reveal"].length);
	}

	public virtual IEnumerator revealCardTwo()
	{
		matchTwo = this.hit.transform.gameObject;
		this.findShadowPlane = matchTwo.transform.parent.gameObject.GetComponentsInChildren(typeof(Transform));
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.findShadowPlane);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Transform))
			{
				current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Transform));
			}
			Transform shadowPlane = (Transform)current;
			if (shadowPlane.gameObject.name == "shadowPlane(Clone)")
			{
			}
		}
		matchTwo.animation.Play("reveal");
		this.cardFlipUp.Play();
		yield return new WaitForSeconds(0.2f);
		// Selecting the already-revealed card again returns early, leaving matchOne and matchTwo
		// set.
		if (matchOne == matchTwo)
		{
			yield break;
		}
		matchTwo.animation.Play("reveal");
		yield return new WaitForSeconds(0.2f);
		yield return new WaitForSeconds(this.hit.transform.gameObject.animation.clip.length);
		// A pair matches only when both GameObjects share the same name.
		if (matchOne.name == matchTwo.name)
		{
			yield return new WaitForSeconds(0.2f);
			Destroy(matchOne);
			Destroy(matchTwo);
			// The decrement happens before the puffs are spawned, and the destroyed cards still
			// give their positions within this frame.
			cardsLeft -= 2;
			GameObject poofOne = (GameObject)Instantiate(this.particlePoof, matchOne.transform.position, Quaternion.identity);
			GameObject poofTwo = (GameObject)Instantiate(this.particlePoof, matchTwo.transform.position, Quaternion.identity);
			this.matchSound.Play();
			Destroy(poofOne, 0.2f);
			Destroy(poofTwo, 0.2f);
		}
		else
		{
			yield return new WaitForSeconds(0.1f);
			matchOne.animation.Play("hide");
			matchTwo.animation.Play("hide");
			this.cardFlipDown.Play();
			// Halving the hide clip length shortens the wait before the picks reset.
			yield return new WaitForSeconds(matchTwo.animation["hide"].length / 2);
		}
		matchOne = null;
		matchTwo = null;
	}

	public virtual IEnumerator gameWon()
	{
		this.winGUI.gameObject.active = true;
		this.matchSound.pitch = 0.5f;
		this.matchSound.Play();
		// Together with the 4 s in nextLevel, this gives about 7 s between the win and the scene
		// change.
		yield return new WaitForSeconds(3);
		yield return StartCoroutine(nextLevel());
	}

	public virtual IEnumerator nextLevel()
	{
		yield return new WaitForSeconds(4);
		Application.LoadLevel("mainScene");
	}

	public virtual IEnumerator gameLost()
	{
		this.loseGUI.gameObject.active = true;
		yield return new WaitForSeconds(3);
		Destroy(this);
	}

	public virtual void Update()
	{
		if (Input.GetKey(KeyCode.Escape))
		{
			Application.LoadLevel(0);
		}
	}

	public virtual IEnumerator Main()
	{
		while (true)
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			// The ray reaches at most 100 units; clicks that hit nothing are ignored.
			if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out this.hit, 100))
			{
				if (!matchOne)
				{
					StartCoroutine(revealCardOne());
				}
				else
				{
					yield return StartCoroutine(revealCardTwo());
					if (this.cardsLeft == 0)
					{
						// The win check only runs after a second pick has fully resolved.
						yield return StartCoroutine(gameWon());
					}
				}
			}
			yield return null;
		}
	}
}

/*
 * Plays the player's second sound effect when the player enters this trigger, then calls
 * Level.Next(0) 1.5 seconds later.
 */
using UnityEngine;
using System.Collections;


public class Star : MonoBehaviour {

	/// <summary>
	/// Returning IEnumerator makes Unity run this handler as a coroutine, which allows the wait.
	/// </summary>
	private IEnumerator OnTriggerEnter2D(Collider2D col) {
		if (col.tag == "Player") {
            Debug.Log("FOO");
            ColorManager c = col.GetComponent<ColorManager>();
            c.audioSource.clip = c.soundFx[1];
            c.audioSource.Play();
            // Waits 1.5 seconds while the game goes on.
            yield return new WaitForSeconds(1.5f);
            Level.Next(0);
		}
	}
}

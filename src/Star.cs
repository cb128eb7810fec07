using UnityEngine;
using System.Threading;


public class Star : MonoBehaviour {

	private void OnTriggerEnter2D(Collider2D col) {
		if (col.tag == "Player") {
            Debug.Log("FOO");
            ColorManager c = col.GetComponent<ColorManager>();
            c.audioSource.clip = c.soundFx[1];
            c.audioSource.Play();
            // Blocks the main thread for 1.5 seconds, so nothing updates meanwhile.
            Thread.Sleep(1500);
            Level.Next(0);
		}
	}
}

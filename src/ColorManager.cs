using UnityEngine;
using System.Collections.Generic;

public class ColorManager : MonoBehaviour {

	public SpriteRenderer spriteRenderer; //For changing the colour
	public AudioSource audioSource; //Plays a sound on collision
	public List<AudioClip> soundFx = new List<AudioClip>();	//Collection of different sounds to plays
	public float pitchRange =.5f; //Randomize pitch slightly
	private float basePitch; //The pitch each sound varies around

	private TrailRenderer tr; //Colours the trail behind the ball

	//Retreive the required components
	void Start () {
		// Replaces any renderer set in the inspector, and all three components come from this same
		// object.
		spriteRenderer =  gameObject.GetComponent<SpriteRenderer>();
		tr = GetComponent<TrailRenderer>();
		audioSource = GetComponent<AudioSource> ();
		basePitch = audioSource.pitch;
	}

	//Colours the player's ball and colour trail, checks for the reset key
	void Update () {
		//If player is black, he's probably stuck so make the objects absorbable again
		if(spriteRenderer.color == Color.black)
		{
			// The "Absorbed" tag stops an object being absorbed twice, so once the ball is black
			// every used object becomes absorbable again.
			GameObject[] points = GameObject.FindGameObjectsWithTag("Absorbed");
			foreach (GameObject obj in points)
			{
				obj.tag = "Absorbable";
			}
		}

		//Update the trail colour and the sprite colour
		tr.material.color = spriteRenderer.color;

		//Reset key
		if (Input.GetKeyDown (KeyCode.Escape)) {
			// Loads the scene with build index 0.
			Application.LoadLevel (0);
		}
	}

	void OnCollisionEnter2D(Collision2D colorTrigger)
	{
		if (colorTrigger.gameObject.tag == "Door") {
			Debug.Log ("Hitting the door");
			Color playerColor = spriteRenderer.color;
			Color doorColor = colorTrigger.gameObject.GetComponent<SpriteRenderer>().color;

			//Debug messages
			string playerHexColor = ColorToHex(playerColor);
			string doorHexColor = ColorToHex(doorColor);

			Debug.Log ("Player: " + playerHexColor + " - Needed: " + doorHexColor);

			//Check for missing colours
			if (doorColor.r == 0) {
				playerColor.r = 0;
			}
			if (doorColor.b == 0) {
				playerColor.b = 0;
			}
			if (doorColor.g == 0) {
				playerColor.g = 0;
			}
			// Alpha is copied so it never decides the match.
			playerColor.a = doorColor.a;

			//If the player's colour is not the same as the door, collide
			colorTrigger.collider.isTrigger = (playerColor == doorColor);

			if (playerColor == doorColor) 
			{
				colorTrigger.collider.isTrigger = true;
				if  (soundFx[2] != null)
				{
					audioSource.clip = soundFx[2];
					// Each sound varies around the base pitch and keeps its pitch while it plays.
					audioSource.pitch = basePitch + Random.Range(-pitchRange, pitchRange);
					audioSource.Play();
				}
			}
			else {
				audioSource.clip = soundFx[3];
				audioSource.pitch = basePitch + Random.Range(-pitchRange, pitchRange);
				audioSource.Play();
			}
		}
	}

	void OnTriggerEnter2D(Collider2D colorTrigger)
	{
		//If hit absorbable object, absorbs the color
		if (colorTrigger.gameObject.tag == "Absorbable") 
		{
			SpriteRenderer absorbedRenderer = colorTrigger.gameObject.GetComponent<SpriteRenderer>();
			//Absorb their collor
			spriteRenderer.color += absorbedRenderer.color;

			Debug.Log(gameObject.GetComponent<SpriteRenderer>().color);

			//Since absorbed, change their tag
			colorTrigger.gameObject.tag = "Absorbed";

			Color playerColor = spriteRenderer.color;

			//If red is too high, cap it at 0.784
			if (playerColor.r > 0.785f)
			{
				playerColor.r = 0.784f;
			}
			
			//If green is too high, cap it at 0.784
			if (playerColor.g > 0.785f)
			{
				playerColor.g = 0.784f;
			}
			
			//If blue is too high, cap it at 0.784
			if (playerColor.b > 0.785f)
			{
				playerColor.b = 0.784f;
			}
			
			//Sets the colour alpha to 1
			playerColor.a = 1;

			Debug.Log (spriteRenderer.color + "  RED " + playerColor.r);
			
			//Update colour
			spriteRenderer.color = playerColor;

			Debug.Log (playerColor + " vs " + spriteRenderer.color);

			//Play sound on absorb
			if (soundFx[0] != null)
			{
				audioSource.clip = soundFx[0];
				audioSource.pitch = basePitch + Random.Range(-pitchRange, pitchRange);
				audioSource.Play();
			}
		}

		//If the ball is hitting water, evaporates the colour away
		else if (colorTrigger.gameObject.tag == "Water") 
		{
			Debug.Log ("Hitting water");
			Color tempColor = spriteRenderer.color;
			Color waterColor = colorTrigger.gameObject.GetComponent<SpriteRenderer>().color;

			//Play sound on water collision
			if (soundFx[4] != null)
			{
				audioSource.clip = soundFx[4];
				audioSource.pitch = basePitch + Random.Range(-pitchRange, pitchRange);
				audioSource.Play();
			}
			//If player is not black, evaporate some colour
			if (tempColor != Color.black)
			{
				// Only when not black, so the water keeps its last tint; half the player's colour
				// moves to the water and the ball turns black.
				waterColor = tempColor / 2;	//Sets the water colour to depict some of the player's colour has evaporated
				colorTrigger.gameObject.GetComponent<SpriteRenderer>().color = waterColor;
				spriteRenderer.color = Color.black;	//Sets the player's color to black
			}

		}
	}

	//Helper function for converting to hex
	private string ColorToHex(Color32 color)
	{
		// Alpha is left out, so only red, green and blue reach the string.
		string hex = color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
		return hex;
	}

	//Helper function for converting to Color
	private Color HexToColor(string hex)
	{
		// Expects at least six hex digits with no leading '#', and alpha is always 255.
		byte r = byte.Parse(hex.Substring(0,2), System.Globalization.NumberStyles.HexNumber);
		byte g = byte.Parse(hex.Substring(2,2), System.Globalization.NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4,2), System.Globalization.NumberStyles.HexNumber);
		return new Color32(r,g,b, 255);
	}
}

// The start: does the engine's part for the scripts in src/, one frame a line of standard input.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Host {
	/// <summary>
	/// Replaced by a new ball each time Load runs.
	/// </summary>
	public GameObject ball;
	public Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>(); //Named objects of the level

	static void Main (string[] args) {
		// With no argument, one level; a non-number argument makes int.Parse throw.
		Host host = new Host(args.Length > 0 ? int.Parse(args[0]) : 1);
		string line;
		while ((line = Console.ReadLine()) != null) {
			host.Frame(line);
		}
	}

	public Host (int levels) {
		// LoadLevel clears the engine's object and coroutine lists before Load makes the level's
		// objects.
		Application.levelCount = levels;
		Application.LoadLevel(0);
		Load();
	}

	//Starts the loaded level with a new black ball
	void Load () {
		// Cleared first, so only a load requested during later frames starts the level again.
		Application.loadAsked = false;
		objects.Clear();
		Console.WriteLine("Level " + Application.loadedLevel);
		ball = Make("Ball", "Player", Color.black, false);
		ball.AddComponent<TrailRenderer>();
		ball.AddComponent<AudioSource>();
		ColorManager manager = ball.AddComponent<ColorManager>();
		foreach (string use in new[] { "absorb", "star", "open", "blocked", "water" }) {
			manager.soundFx.Add(new AudioClip { name = use });
		}
		// Sent after every component is added, so Start can look them up.
		ball.SendMessage("Start", null);
	}

	GameObject Make (string name, string tag, Color color, bool trigger) {
		GameObject obj = new GameObject(name);
		obj.tag = tag;
		obj.AddComponent<SpriteRenderer>().color = color;
		// This flag decides which pair of messages Frame sends.
		obj.AddComponent<Collider2D>().isTrigger = trigger;
		if (tag == "Star") {
			obj.AddComponent<Star>();
		}
		return obj;
	}

	//One frame: "NAME TAG RRGGBB" makes and touches an object, "NAME" touches it again, "Escape" holds that key
	public void Frame (string line) {
		// An empty or blank line gives no words: the frame runs with nothing touched.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		GameObject touched = null;
		// Escape needs no object, so it is never looked up as a name.
		Input.held = line.Trim() == "Escape" ? KeyCode.Escape : null;
		if (words.Length == 3) {
			// For example, "C86400" gives red 0xC8 = 200, green 0x64 = 100 and blue 0; the byte
			// casts keep the low eight bits.
			uint rgb = Convert.ToUInt32(words[2], 16);
			// Only doors are solid; reusing a name replaces the earlier entry.
			touched = objects[words[0]] = Make(words[0], words[1], new Color32((byte)(rgb >> 16), (byte)(rgb >> 8), (byte)rgb, 255), words[1] != "Door");
		}
		else if (Input.held == null && words.Length > 0 && !objects.TryGetValue(words[0], out touched)) {
			Console.WriteLine("No object " + words[0]);
			return;
		}
		if (touched != null) {
			Collider2D ballCollider = ball.GetComponent<Collider2D>(), otherCollider = touched.GetComponent<Collider2D>();
			if (otherCollider.isTrigger) {
				ball.SendMessage("OnTriggerEnter2D", otherCollider);
				touched.SendMessage("OnTriggerEnter2D", ballCollider);
			}
			else {
				ball.SendMessage("OnCollisionEnter2D", new Collision2D { collider = otherCollider });
				touched.SendMessage("OnCollisionEnter2D", new Collision2D { collider = ballCollider });
			}
		}
		// The state is printed after EndFrame, so the output includes changes made by resumed
		// coroutines.
		ball.SendMessage("Update", null);
		MonoBehaviour.EndFrame();
		string state = "Ball " + ball.GetComponent<SpriteRenderer>().color + ", trail " + ball.GetComponent<TrailRenderer>().material.color;
		Console.WriteLine(touched == null ? state : state + ", " + touched.name + " " + touched.tag + " " + touched.GetComponent<SpriteRenderer>().color);
		// Checked last, so the new level starts after this frame's output is printed.
		if (Application.loadAsked) {
			Load();
		}
	}
}

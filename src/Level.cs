using UnityEngine;

public class Level {

	//Loads the scene after the loaded one, or scene first after the last
	public static void Next (int first) {
		int next = Application.loadedLevel + 1;
		Application.LoadLevel (next < Application.levelCount ? next : first);
	}
}

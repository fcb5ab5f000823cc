/*
 * Lazily created singleton holding values shared across scenes, such as the ad manager's firstime
 * guard.
 */
using UnityEngine;

public class GameManager{
	static GameManager instance;

	public bool firstime = false;
	public int i_callAdd;

	private GameManager() {}

	public static GameManager Instance {
				get {
						if (instance == null) {
								instance = new GameManager ();
						}
						return instance;
				}
		}

}

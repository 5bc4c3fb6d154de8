/*
 * Holds the shared dead flag and death-screen object references.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeathScript : MonoBehaviour {

	public static bool dead;

	public GameObject DeathBlack, DeathText, TheRocket, HighScore, TheScore;

}

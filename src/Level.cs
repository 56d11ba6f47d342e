/*
 * Holds a scene name, best score and preview texture per level.
 */
using UnityEngine;
[System.Serializable]
public class Level  {

	public string levelName = "NOLEVEL";
	public float currentScore = 0;
	public Texture2D screenShot;

}

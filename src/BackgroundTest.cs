/*
 * Draws a fixed level-completed panel in a 600 by 400 area at (100,100) with literal score and
 * time values; its retry button only sets Time.timeScale back to 1.
 */
using UnityEngine;

public class BackgroundTest : MonoBehaviour {


	public GUIStyle backgroundStyle;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI(){
		GUILayout.BeginArea(new Rect(100,100,600,400),backgroundStyle);
		GUILayout.Label("Level Completed!");
		GUILayout.Label("Score:"+100);
		GUILayout.Label ("Time:"+3);
		GUILayout.BeginHorizontal();
		if(GUILayout.Button("retry")){
			Time.timeScale = 1;
		}
		if(GUILayout.Button("NEXT")){

		}
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}
}

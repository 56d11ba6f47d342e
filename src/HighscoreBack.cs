using UnityEngine;

public class HighscoreBack : MonoBehaviour {

	float sX;
	float sY;

	// Use this for initialization
	void Start () {
		sX = (Screen.width/100f);
		sY = (Screen.height/100f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI(){
		if(GUI.Button(new Rect(sX*10f,sY*70f,sX*80f,sY*20f),"Back to Main")){
			Game.instance.inRetryMode = false;
			Game.instance.clearScores();
			Game.instance.backToMainMenu();
		}
	}
}

using UnityEngine;

public class CreditsGUI : MonoBehaviour {

	public GUIStyle creditsstyle;
	float sX;
	float sY;

	// Use this for initialization
	void Start () {
		sX = (Screen.width/100f);
		sY = (Screen.height/100f);

		Game.instance.showGUI(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI(){
		
		GUI.Label(new Rect(sX*20f,sY*20f,sX*60f,sY*60f),"Junkball\ncreated by\nAlex Sample\nand\nJordan Example",creditsstyle);
		
	}

}

/*
 * Builds the end screen. Start sets inRetryMode, so the pause menu offers Back to Overview instead
 * of Cancel Challenge. OnGUI shows a heading for the chosen tier, the total score, and one row per
 * level and per challenge, each with its best score and a retry button.
 */
using UnityEngine;

public class WinGUI : MonoBehaviour {

	public GUIStyle style;

	private Rect rect;
	private Rect levelOverview;
	float sX;
	float sY;
	public GUIStyle mainStyle;
	public GUIStyle levelStyle;
	public GUIStyle levelButtonstyle;
	public GUIStyle backgroundStyle;
	// Use this for initialization
	void Start () {
		sX = (Screen.width/100f);
		sY = (Screen.height/100f);
		rect = new Rect(sX*20,sY*10,sX*40,sY*60);
		// The overview column starts at 65 percent of the width and spans the full height.
		levelOverview = new Rect(sX*65,sY*10,sX*35,sY*100);
		Game.instance.inRetryMode = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnGUI(){
		GUILayout.BeginArea(rect);
		// A gameType outside 0 to 2 shows no heading.
		switch(Game.instance.gameType){
		 case 0:
			GUILayout.Label("WIN EASY",mainStyle);
			break;
		case 1:
			GUILayout.Label ("WIN HARD",mainStyle);
			break;
		case 2:
			GUILayout.Label("WIN INSANE",mainStyle);
			break;
		}

		if(Game.instance != null){
			GUILayout.Label("Score:"+Game.instance.gesamtScore,style);
		}else{
			GUILayout.Label ("Score: 100",style);
		}
		
		GUILayout.EndArea();

		GUILayout.BeginArea(levelOverview);
		if(Game.instance!=null){
			int counter = 0;
			foreach(Level level in Game.instance.levels){
			        GUILayout.BeginHorizontal();
				GUILayout.Label("Level: "+level.levelName+"\nCurrentScore:"+level.currentScore,levelStyle);
				if(GUILayout.Button ("retry",levelButtonstyle)){
					// The regular-level retry clears the challenge, so the next LoadNextLevel
					// scores this level and continues from its index.
					Game.instance.currentLevel = counter;
					Game.instance.currentChallenge = Game.instance.NOLEVEL;
					Application.LoadLevel(level.levelName);
				}
			        counter++;
				GUILayout.EndHorizontal();
				GUILayout.Label("",GUILayout.Height(5));

			}
			GUILayout.Label("",GUILayout.Height(15));
			// counter carries on from the level rows, so with 3 levels the first challenge gets 3.
			foreach(Level level in Game.instance.challenges){
				GUILayout.BeginHorizontal();
				GUILayout.Label("Challenge: "+level.levelName+"\nCurrentScore:"+level.currentScore,levelStyle);
				if(GUILayout.Button("retry",levelButtonstyle)){
					Game.instance.currentLevel = counter;
					// Passing -1 makes startChallange skip writing levels[currentLevel], an index
					// that can lie past the array here.
					Game.instance.startChallange(-1,level);
				}
				counter++;
				GUILayout.EndHorizontal();
				GUILayout.Label("",GUILayout.Height(5));
				
			}

			if(GUILayout.Button ("submit score",levelButtonstyle)){
				Application.LoadLevel("_submit");
			}

		}else{
			// Without a Game, a single placeholder row is drawn.
			GUILayout.BeginHorizontal();
			GUILayout.Label("Level: Level1\nCurrentScore:10",levelStyle);
			GUILayout.Button ("retry",levelButtonstyle);
			GUILayout.EndHorizontal();
		}
		GUILayout.EndArea();
	}
}

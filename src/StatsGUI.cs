/*
 * Shows a paused end-of-level results panel and sends the player on to continue, retry, the next
 * level, the win scene or a challenge level. Start centres the box and finds the scene's
 * GameScript, and the panel stays hidden until other code sets visible. While visible, OnGUI
 * freezes time every frame; each button sets timeScale back to 1 and hides the panel. Retry and
 * leaving retry mode first store a higher score on the Game singleton.
 */
using UnityEngine;

public class StatsGUI : MonoBehaviour {

	private float sX = 0;
	private float sY = 0;
	Rect rect;
	GameScript gamescript;
	float overallscore=0;
	public GUIStyle style;
	public GUIStyle backgroundStyle;
	
	public bool visible=true;
	void Start () {
		sX = Screen.width/100f;
		sY = Screen.height/100f;
		// The 600 by 176 box is centred: sX*50 is half the screen width, so a 1920-wide screen
		// gives a left edge of 960-300=660.
		rect = new Rect(sX*50-300,sY*50-90,600,176);
		gamescript = (GameScript)GameObject.FindObjectOfType(typeof(GameScript));
		// Forces the panel hidden at start, whatever the inspector sets.
		visible = false;
	}
	
	void Update () {
		if(visible && !gamescript.challengeLevel.levelName.Equals("NOLEVEL") && gamescript.score == gamescript.anzUnrat){
			Debug.Log("ON CHALLENGE! "+Game.instance.firedOnChallenge);
			if(!Game.instance.firedOnChallenge){
				// Called every frame while firedOnChallenge stays false.
				gamescript.onChallengeEvent();
			}
		}
	}
	
	public void OnGUI () {
		if(visible){
			Time.timeScale = 0;
			// Reset on every OnGUI call, so the time bonus is added once per pass and does not
			// pile up.
			overallscore = gamescript.score;
			GUILayout.BeginArea (rect, backgroundStyle);
			GUILayout.Label ("Level Completed!",style);
			GUILayout.Label ("Score:"+gamescript.score,style);
			GUILayout.Label ("Time:"+gamescript.time,style);
			float timebonus = gamescript.getTimeBonus();
			// The bonus applies only when score equals anzUnrat, for example 12 of 12.
			if(gamescript.score==gamescript.anzUnrat){
				GUILayout.Label ("Time-Bonus:"+timebonus,style);
				if(gamescript.timeBonus>0)
					overallscore+=gamescript.timeBonus;
				GUILayout.Label ("Overall Score:"+overallscore,style);
			}else
				GUILayout.Label ("No Time-Bonus! (Only if you collect every junk piece)");
			GUILayout.BeginHorizontal();
			// Because && short-circuits, the continue button is drawn only while pieces remain.
			if(gamescript.score<gamescript.anzUnrat && GUILayout.Button ("continue")){
				Time.timeScale = 1;
				visible = false;
				
			}
			if(GUILayout.Button ("retry")){
				Time.timeScale = 1;
				visible = false;
				// An active challenge keeps its best score; without one, the current level's entry does.
				if(Game.instance.currentChallenge.currentScore<gamescript.score && !Game.instance.currentChallenge.levelName.Equals("NOLEVEL")){
					Game.instance.currentChallenge.currentScore = gamescript.score;
					Game.instance.updateGesamtscore();
				}else
				if(Game.instance.currentChallenge.levelName.Equals("NOLEVEL") && Game.instance.levels[Game.instance.currentLevel].currentScore<gamescript.score){
					Game.instance.levels[Game.instance.currentLevel].currentScore = gamescript.score;
					Game.instance.updateGesamtscore();
				}
				Game.instance.restartCurrentLevel();
			}
			string func;
			if(Game.instance.inRetryMode){
				func = "Back to Overview!";
			}else
			if(Game.instance.currentLevel+1 >= Game.instance.levels.Length){
				func = "Go to Winscreen!";
			}else
				func = "Next Level";
			
			if(GUILayout.Button (func)){
				if(Game.instance.inRetryMode){
					Time.timeScale = 1;
					visible = false;
					if(Game.instance.currentChallenge.currentScore<gamescript.score && !Game.instance.currentChallenge.levelName.Equals("NOLEVEL")){
						Game.instance.currentChallenge.currentScore = gamescript.score;
						Game.instance.updateGesamtscore();
					}else
					if(Game.instance.currentChallenge.levelName.Equals("NOLEVEL") && Game.instance.levels[Game.instance.currentLevel].currentScore<gamescript.score){
						Game.instance.levels[Game.instance.currentLevel].currentScore = gamescript.score;
						Game.instance.updateGesamtscore();
					}
					Application.LoadLevel(Game.instance.winSceneName);
				}else{
					Time.timeScale = 1;
					visible = false;
					// The overall score is rounded to an int.
					Game.instance.LoadNextLevel(Mathf.RoundToInt(overallscore));
				}
				
			}
			// This button is drawn only for a level with a challenge and a full collection.
			if(!gamescript.challengeLevel.levelName.Equals("NOLEVEL") && gamescript.score==gamescript.anzUnrat && GUILayout.Button("CHALLENGE-LEVEL")){
				Time.timeScale = 1;
				visible = false;
				Game.instance.startChallange(gamescript.score,gamescript.challengeLevel);
				
			}
			GUILayout.EndHorizontal();
			GUILayout.EndArea ();
		}
	}
}

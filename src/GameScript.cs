/*
 * Tracks one ball's run through a level: Start counts the objects tagged "unrat" and finds the
 * scene's LevelScript and StatsGUI, Update adds up the elapsed time, and each contact with junk
 * destroys it and passes one point to LevelScript, while touching the finish shows StatsGUI. Start
 * must run before any contact, because OnTriggerEnter uses the two references it fills.
 */
using UnityEngine;

public class GameScript : MonoBehaviour {

	public Level challengeLevel = new Level();

	public int score;
	public int anzUnrat;
	public float time;
	public float timeBonus;

	private LevelScript levelScript;
	private StatsGUI statsGUI;

	// Use this for initialization
	void Start () {
		anzUnrat = GameObject.FindGameObjectsWithTag("unrat").Length;
		levelScript = (LevelScript)FindObjectOfType(typeof(LevelScript));
		statsGUI = (StatsGUI)FindObjectOfType(typeof(StatsGUI));
	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
	}

	void OnTriggerEnter (Collider collider){
		if(collider.gameObject.tag == "unrat"){
			Destroy(collider.gameObject);
			score++;
			levelScript.addScore(1);
		}
		if(collider.gameObject.tag == "finish"){
			statsGUI.visible = true;
		}
	}

	public float getTimeBonus(){
		// The bonus is the level's allowance minus the elapsed time, so an allowance of 100 after
		// 10 seconds gives 90; it turns negative once time passes the allowance.
		timeBonus = levelScript.timeBonus - time;
		return timeBonus;
	}

	public void onChallengeEvent(){
		Game.instance.firedOnChallenge = true;
		Instantiate(Game.instance.OnChallengeEvent);
	}
}

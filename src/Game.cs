/*
 * Keeps the game state that survives scene loads: the chosen level list, the index into it, the
 * best score of each level and challenge, and the scene names to load. Awake registers the newest
 * Game as the static instance. Start creates the NOLEVEL sentinel, and the other methods compare
 * currentChallenge against it. That comparison decides whether a score belongs to a regular level
 * or a challenge, and which scene to load. Start must run before LoadNextLevel or startChallange
 * rely on NOLEVEL. updateGesamtscore adds up the best scores of levels and challenges into
 * gesamtScore.
 */
using UnityEngine;
using System.Collections.Generic;

public class Game : MonoBehaviour {

	public static Game instance;

	//Level Handling
	public int currentLevel;
	public Level currentChallenge;
	public MainGUI mainGUI;
	public GameScript gameScript;
	public int gesamtScore;
	public bool inRetryMode;
	public Level[] levels;
	public Level[] easyLevels;
	public Level[] hardLevels;
	public Level[] insaneLevels;

	public int gameType; //0 = easy, 1 = hard, 2 = insane
	public List<Level> challenges = new List<Level>();
	public int startLevel = 9;

	//Audio Files
	public AudioClip onFinish;
	public AudioClip onFinishALL;
	public AudioClip onDeath;
	public AudioClip onLaneSwitch;
	public AudioSource audioSource;

	//SceneNames
	public string winSceneName;
	public string highscoreSceneName;
	public string creditsSceneName;
	public static string menuLevelName = "_main";
	public string mainMenuLevelName;

	void Awake(){
		DontDestroyOnLoad(this);
		// When a second Game wakes, the earlier one's object is destroyed, so the newest instance
		// wins.
		if(instance != null){
			Destroy(instance.gameObject);
		}
		instance = this;
		mainGUI = (MainGUI)FindObjectOfType(typeof(MainGUI));
		
	}

	// Use this for initialization
	void Start () {
		// LoadNextLevel and MainGUI compare against this exact object, while restartCurrentLevel
		// compares by name.
		NOLEVEL = new Level();
		NOLEVEL.levelName = "NOLEVEL";
		currentChallenge = NOLEVEL;
		// With the default startLevel of 9, levels needs at least ten entries before
		// getCurrentLevel is called.
		currentLevel = startLevel;
	}
	
	// Update is called once per frame
	void Update () {

	}

	public Level getStartLevel(){
		return levels[startLevel];
	}

	public Level getCurrentLevel(){
		// A negative index returns null instead of indexing the array.
		if(currentLevel>=0){
			return levels[currentLevel];
		}
		return null;
	}

	public void LoadNextLevel(int score){
		Debug.Log("CurrentLevel:"+currentLevel);
		  // A score of -1 records nothing. Otherwise only a higher score replaces the stored best,
		  // on the challenge while one runs and on the current level otherwise.
		  if(score!=-1){
		      if(currentChallenge!=NOLEVEL){
		          if(currentChallenge.currentScore < score){
		             currentChallenge.currentScore = score;
		          }
		      }else{
			  if(levels[currentLevel].currentScore < score){
			     levels[currentLevel].currentScore = score;
			  }
		    }
		  }
		  updateGesamtscore();
	          currentLevel++;
			// With 5 levels, finishing index 4 makes currentLevel 5, so the win scene loads.
			if(currentLevel >= levels.Length){
				Application.LoadLevel(winSceneName);
			}else{
				Application.LoadLevel(levels[currentLevel].levelName);
			}
			currentChallenge = NOLEVEL;
			firedOnChallenge = false;
	}

	public void updateGesamtscore(){
		int temp = 0;
		foreach(Level level in levels){
			// Each float score is truncated before adding, so 2.7 and 3.9 sum to 5.
			temp+=(int)level.currentScore;
		}
		foreach(Level level in challenges){
			temp+=(int)level.currentScore;
		}

		gesamtScore = temp;
	}

	public void showGUI(bool showit){
		mainGUI = (MainGUI)FindObjectOfType(typeof(MainGUI));
		mainGUI.showGui = showit;
		Debug.Log ("SHOW GUI:"+showit);
	}

	public void restartCurrentLevel(){
		Time.timeScale=1f;
		if(currentChallenge.levelName.Equals("NOLEVEL")){
			Application.LoadLevel(levels[currentLevel].levelName);    
		}else{
			Application.LoadLevel(currentChallenge.levelName);
		}
	}

	public void backToMainMenu(){
		showGUI (true);
		Application.LoadLevel(mainMenuLevelName);
	}

	public void clearScores(){
		foreach(Level level in levels){
			level.currentScore = 0;
		}
		gesamtScore = 0;
		// Challenges leave the list rather than being zeroed, so they stop counting toward
		// gesamtScore.
		challenges.Clear();
		firedOnChallenge = false;
	}

	public void startChallange(float score,Level challengeLevel){
		Time.timeScale = 1f;
		// The level the challenge was started from keeps the better of its stored score and score;
		// -1 skips this step.
		if(score != -1){
		    if(levels[currentLevel].currentScore<score){
		       levels[currentLevel].currentScore = score;
		    }
		}
		currentChallenge = challengeLevel;
		// Kept unique so updateGesamtscore counts each challenge once.
		if(!challenges.Contains(challengeLevel)){
		  challenges.Add (challengeLevel);
		}
		showGUI(true);
		firedOnChallenge = false;
		Application.LoadLevel(challengeLevel.levelName);
	}

	public Level NOLEVEL;
	public bool firedOnChallenge;
	public GameObject OnChallengeEvent;

}

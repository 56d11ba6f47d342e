/*
 * Draws a menu that survives scene loads. With ingameGui false it shows the title menu. With
 * ingameGui true it shows the pause menu. showGui suppresses all drawing and is set through
 * Game.showGUI. Pressing Escape pauses by setting Time.timeScale to 0. Each pause button sets
 * Time.timeScale back to 1 before it acts.
 */
using UnityEngine;

public class MainGUI : MonoBehaviour {

	private Rect guiRect;
	private Rect titleImageRect;
	public Texture2D titleImage;
	public Texture2D easyImage;
	public Texture2D hardImage;
	public Texture2D insaneImage;
	float sX;
	float sY;

	public GUISkin guiSkin;

	private Game game;
	
	public bool ingameGui = false;
	public bool showGui= true;

	void Awake(){
		DontDestroyOnLoad(this);
	}

	void Start () {
		// Each unit is one percent of the screen, so on a 1920-pixel-wide screen sX is 19.2 and
		// guiRect starts at x 384.
		sX = (Screen.width/100f);
		sY = (Screen.height/100f);
		guiRect = new Rect(sX*20,sY*72,sX*60,sY*60);
		titleImageRect = new Rect(sX*20,sY*8,sX*60,sY*40);
		game = Game.instance;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			ingameGui = true;
			showGui= true;
			Time.timeScale = 0f;
		}
	}

	void OnGUI(){
		if(!showGui){
			return;
		}
		if(guiSkin!=null){
			GUI.skin = guiSkin;
		}
		if(ingameGui == false){
			GUI.Label(titleImageRect,titleImage);
			GUILayout.BeginArea(guiRect);
						

			if(GUILayout.Button("Easy Levels")){
				// The selected tier's array becomes game.levels, which every later Game index
				// uses, and the tier's first level loads.
				game.levels = game.easyLevels;
				game.gameType = 0;
				game.currentLevel = 0;
				Application.LoadLevel(game.levels[game.currentLevel].levelName);
			}
			if(GUILayout.Button("Pro Levels")){
				game.gameType = 1;
				game.levels = game.hardLevels;
				game.currentLevel = 0;
				Application.LoadLevel(game.levels[game.currentLevel].levelName);
			}
			if(GUILayout.Button("Insane Levels")){
				game.gameType = 2;
				game.levels = game.insaneLevels;
				game.currentLevel = 0;
				Application.LoadLevel (game.levels[game.currentLevel].levelName);
			}
			GUIButton("Highscore",Game.instance.highscoreSceneName);
			GUIButton ("Credits",Game.instance.creditsSceneName);
			if(GUILayout.Button("Exit")){
			
				Application.Quit();
			}
			GUILayout.EndArea();
		}else{
			GUILayout.BeginArea(guiRect);
			// WinGUI sets inRetryMode. Until then, Cancel Challenge appears only while
			// currentChallenge differs from NOLEVEL.
			if(!Game.instance.inRetryMode){
			   if(Game.instance.currentChallenge!=Game.instance.NOLEVEL)
			    if(GUILayout.Button("Cancel Challenge")){
				  Time.timeScale = 1f;
				  // A score of 0 raises no stored best, but the call still advances to the next
				  // regular level.
				  Game.instance.LoadNextLevel(0);
		           }
			}else{
			    if(GUILayout.Button("Back to Overview")){
					Game.instance.showGUI(false);
					Time.timeScale = 1f;
					Application.LoadLevel(Game.instance.winSceneName);
			   }
			}
			if(GUILayout.Button("Continue")){
			   // ingameGui stays true, so the next Escape shows the pause menu again.
			   game.showGUI(false);
			   Time.timeScale = 1f;
			}
			if(GUILayout.Button("Restart Level")){
			   Time.timeScale = 1f;
			   game.restartCurrentLevel();
			}
			if(GUILayout.Button("Main Menu")){
				Time.timeScale = 1f;
				// Resets the menu to title mode before the scene loads.
				ingameGui = false;
				Application.LoadLevel("_mainnew");
			}
			GUILayout.EndArea();

		}
	}

		private void GUIButton(string title,string sceneName){
			if(GUILayout.Button(title)){
				Application.LoadLevel(sceneName);
			}
		}

	}

/*
 * Turns a level scene into a collection run. At start it counts the objects tagged "unrat", hides
 * the object tagged "finish" together with its children, and hides the shared menu. When the score
 * reaches the threshold it shows the goal again.
 */
using UnityEngine;

public class LevelScript : MonoBehaviour {

	public GameObject player;

	public int score;
	private int anzUnrat;
	private int collectedUnrat;
	public GUIStyle style;
	public GameScript gamescript;


	private Rect guiRect;
	
	private int activateGoalWith;

	private bool winFired;

	public GameObject finishObject;

	public float factorToFinish = 0.5f;
	public float timeBonus = 100;

	// Use this for initialization
	void Start () {
		guiRect = new Rect(0,0,Screen.width,Screen.height);
		player = GameObject.FindWithTag("Player");
		anzUnrat = GameObject.FindGameObjectsWithTag("unrat").Length;
		// The count is truncated, so 7 objects at 0.5 give 3. With none the threshold is 0, and
		// the first addScore call activates the goal.
		activateGoalWith = (int)(anzUnrat*factorToFinish);
		finishObject = GameObject.FindGameObjectWithTag("finish");
		if(finishObject!=null){
		 setActiveWithChildren(finishObject,false);
		}
		Game.instance.showGUI(false);
	}
	
	void OnGUI(){
		GUILayout.BeginArea(guiRect);
		GUILayout.BeginHorizontal();
		GUILayout.Label("Score:"+score+" / "+anzUnrat,style);
		GUILayout.Label("Score to activate Goal:"+activateGoalWith,style);
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}

	public void addScore(int addScore){
		score+=addScore;
		// winFired makes the activation happen only once, however many points arrive afterwards.
		if(!winFired){
		if(score >= activateGoalWith){
			OnLevelWinActivation();
			winFired = true;
		}
		}
	}


	public void OnLevelWinActivation(){
		Debug.Log("Show WINACTIVE!");
		setActiveWithChildren(finishObject,true);


	}

	// Update is called once per frame
	void Update () {
	
	}

	public void setActiveWithChildren(GameObject go,bool activate){
		// The active flag here covers only this object, so each child is set by a depth-first
		// recursion.
		go.active = activate;
		for(int x=0;x<go.transform.GetChildCount();x++){
		 setActiveWithChildren(go.transform.GetChild(x).gameObject,activate);
		}
	}
}

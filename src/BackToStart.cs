using UnityEngine;

public class BackToStart : MonoBehaviour {

	public GameObject backToStartObject;
	Vector3 t;

	// Use this for initialization
	void Start () {
		t = backToStartObject.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter (Collider collider){
		if(collider.gameObject == backToStartObject){
			backToStartObject.transform.position = t;
			backToStartObject.rigidbody.velocity = Vector3.zero;
		}
	}

}

/*
 * Builds a row of caps just above the view and slides it each frame while the game runs. The caps
 * are parented here so they move together, and the row destroys itself once no children remain.
 */
using UnityEngine;

public class RollCapHorizontal : MonoBehaviour {

	public GameObject startCap, midCap, wrongCapMid, wrongCapStart;
	GameObject temp;
	Vector3 position;
	float incrementalFactor, incrementalFactorTemp;

	// Use this for initialization
	void Start () {

		position = new Vector3 (0.4f, 1.1f, 10f);
		// For a view right edge at world x = 5 this is 0.1, so steps become 0.119 after the start
		// cap and 0.094 between middle caps.
		incrementalFactor = 1f / ((Camera.main.ViewportToWorldPoint (new Vector3(1f, 1f, 1f))).x*2f);
		incrementalFactorTemp = incrementalFactor*1.19f;
		incrementalFactor = incrementalFactor * 0.94f;

		int i = Random.Range (2, 8);
		int y = Random.Range (0, 10);

		if(y<=7)
		temp = (GameObject)Instantiate (startCap, Camera.main.ViewportToWorldPoint(position), transform.rotation);
		else if(y>=8)
			temp = (GameObject)Instantiate (wrongCapStart, Camera.main.ViewportToWorldPoint(position), transform.rotation);
		temp.name = "Start";
		temp.transform.parent = gameObject.transform;

		position.x = position.x + incrementalFactorTemp;

		// i is 2 to 7, so the loop runs 3 to 8 times, but it places no cap once x passes 0.9.
		for(int ite=0; ite<=i; ite++)
		{
			if(position.x <= 0.9f)
			{
				y = Random.Range (0, 10);
				if(y<=6)
					temp = (GameObject)Instantiate (midCap, Camera.main.ViewportToWorldPoint(position), transform.rotation);
				else if(y>=7)
					temp = (GameObject)Instantiate (wrongCapMid, Camera.main.ViewportToWorldPoint(position), transform.rotation);
				temp.name = "Mid";
				temp.transform.parent = gameObject.transform;
				position.x = position.x + incrementalFactor;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!GamePlayController.gameOver)
			transform.Translate (GamePlayController.gameSpeed*Time.deltaTime, 0f, 0f);
		if(transform.childCount==0){
			Destroy(gameObject);
		}
	}
}

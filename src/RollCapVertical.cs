/*
 * Builds a vertical chain of caps at a random x just above the view, stacked upward, and moves it
 * down each frame while the game runs. It destroys itself once all child caps are gone.
 */
using UnityEngine;

public class RollCapVertical : MonoBehaviour {

	public GameObject startCap, midCap, wrongCapMid, wrongCapStart;
	GameObject temp;
	Vector3 position;
	float incrementalFactor, incrementalFactorTemp;

	// Use this for initialization
	void Start () {
	
		position = new Vector3 (Random.Range(0.1f, 0.9f), 1.1f, 10f);
		incrementalFactor = 1f / ((Camera.main.ViewportToWorldPoint (new Vector3(1f, 1f, 1f))).x*2f);
		incrementalFactorTemp = incrementalFactor*0.7f;
		incrementalFactor = incrementalFactor * 0.47f;


		// Random.Range excludes the int maximum, so i is 2 to 7 and the loop adds 3 to 8 middle
		// caps, each 0.47 of the factor higher than the last.
		int i = Random.Range (2, 8);
		int y = Random.Range (0, 10);
		// y is 0 to 9, so the start cap is normal 8 times in 10, and each middle cap is normal 7
		// times in 10.
		if(y<=7)
			temp = (GameObject)Instantiate (startCap, Camera.main.ViewportToWorldPoint(position), transform.rotation);
		else if(y>=8)
			temp = (GameObject)Instantiate (wrongCapStart, Camera.main.ViewportToWorldPoint(position), transform.rotation);
		temp.name = "Start";
		temp.transform.parent = gameObject.transform;

		position.y = position.y + incrementalFactorTemp;

		for(int ite=0; ite<=i; ite++)
		{
			y = Random.Range (0, 10);
			if(y<=6)
				temp = (GameObject)Instantiate (midCap, Camera.main.ViewportToWorldPoint(position), transform.rotation);
			else if(y>=7)
				temp = (GameObject)Instantiate (wrongCapMid, Camera.main.ViewportToWorldPoint(position), transform.rotation);
			temp.name = "Mid";
			temp.transform.parent = gameObject.transform;
			position.y = position.y + incrementalFactor;
		}
	}
	
	// Update is called once per frame
	void Update () {

		if(!GamePlayController.gameOver)
			transform.Translate (0f, -GamePlayController.gameSpeed*Time.deltaTime, 0f);
		if(transform.childCount==0){
			Destroy(gameObject);
		}
	}
}

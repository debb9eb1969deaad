using UnityEngine;

public class LifeScript : MonoBehaviour {

	private int tagIndex;
	// Use this for initialization
	void Start () {
		// Each life icon takes the next free index in creation order, so icons are numbered 0, 1,
		// 2 and so on.
		tagIndex = GamePlayController.lifeInstantiationCount;
		GamePlayController.lifeInstantiationCount++;
	}
	
	// Update is called once per frame
	void Update () {
		// An icon disappears once the remaining lives fall below its index, so icons vanish from
		// the highest index down.
		if(GamePlayController.balanceLife < tagIndex)
		{
			Destroy(this.gameObject);
		}
	}
}

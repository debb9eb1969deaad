using UnityEngine;

public class ShakeTheEnvironment : MonoBehaviour {

	public static ShakeTheEnvironment shakeTheEnvironment;
	//seconds of shaking left
	public float shake;
	public float shakeAmount = 0.1f;
	private Vector3 originalPosition;

	// Use this for initialization
	void Start () {
		shakeTheEnvironment = this;
		originalPosition = transform.position;
	}

	// Update is called once per frame
	void Update () {
		if (shake > 0) {
			transform.position = originalPosition + new Vector3 (Random.Range (-shakeAmount, shakeAmount), Random.Range (-shakeAmount, shakeAmount), 0f);
			shake -= Time.deltaTime;
		} else {
			shake = 0f;
			transform.position = originalPosition;
		}
	}
}

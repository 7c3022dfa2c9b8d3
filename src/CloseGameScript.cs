using UnityEngine;

public class CloseGameScript : MonoBehaviour {
	float startTime;
	public float waitTime = 5.0f;

	// Start is called before the first frame update
	void Start() {
		startTime = Time.time;
	}

	// Update is called once per frame
	void Update() {
		// Quits once waitTime seconds have passed since this object started; Application.Quit has
		// no effect in the editor.
		if(Time.time > startTime + waitTime) {
			Application.Quit();
		}
	}
}

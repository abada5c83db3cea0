using UnityEngine;

public class FrameRateManager : MonoBehaviour {
	
	double updateInterval = 0.5;
	float lastInterval = 0;
	float frames = 0;
	float fps;
	double oldTime;
	double deltaTime;
	double curTime;


	// Use this for initialization
	void Start () {
	
		deltaTime = 1.0/30;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

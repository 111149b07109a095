using UnityEngine;

public class CDelayDestroy : MonoBehaviour {
    float fTime = 0;
	// Use this for initialization
	void Start () {
        fTime = Time.time;
	}
	
	// Update is called once per frame
	public void Update () {
        // The object is destroyed once more than 3 seconds have passed since Start.
        if (Time.time - fTime > 3)
        {
            Object.Destroy(this.gameObject);
        }
	}
}

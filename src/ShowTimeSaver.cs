using UnityEngine;

public class ShowTimeSaver : MonoBehaviour {
    public GBNHZshow gbnhZShow;
    private float pauseSave = 0.0f;
	// Use this for initialization
	void Start () {
        // Restores the saved value, or 0 when ShowTime was never stored.
        gbnhZShow.t = PlayerPrefs.GetFloat("ShowTime", 0.0f);
	}
	
	// Update is called once per frame
	void Update () {
        if (pauseSave > 5f)
        {
            // Writes under the same key that Start reads.
            PlayerPrefs.SetFloat("ShowTime", gbnhZShow.t);
            pauseSave = 0.0f;
        }
        else
        {
            pauseSave += Time.unscaledDeltaTime;
        }
        

	}
}

/*
 * Shows a random string from strStore, holds it fully opaque for about 0.7 seconds, then fades it
 * out. State 0 is idle, 1 is holding and 2 is fading.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextManager : MonoBehaviour {
    public static TextManager instance;
    public Text textFile;
    public string[] strStore;
    int state = 0;
    float time = 0.0f;
    float k = 0.0f;
    Color colorShown, colorHidden;
	// Use this for initialization
	void Start () {
        instance = this;
        colorShown = Color.white;
        colorHidden = new Color(colorShown.r, colorShown.g, colorShown.b, 0.0f);
	}
	
	// Update is called once per frame
	void Update () {
        if(state == 1)
        {
            if (time > 0.0f)
            {
                time -= Time.deltaTime;
            }
            else
            {
                state = 2;
            }
        }
        else if (state == 2)
        {
            // k grows by 0.05 each frame whatever the frame time, so the fade lasts roughly 21
            // frames before k passes 1 and the text goes back to idle.
            k += 0.05f;
            textFile.color = Color.Lerp(colorShown, colorHidden, k);
            if (k > 1f)
            {
                state = 0;
            }
        }

	}

    public void ShowText()
    {
        // Calls made while a message is holding or fading are ignored.
        if (state == 0)
        {
            textFile.text = strStore[Random.Range(0, strStore.Length)];
            textFile.color = Color.white;
            time = 0.7f;
            k = 0.0f;
            state = 1;
        }
    }
    
}

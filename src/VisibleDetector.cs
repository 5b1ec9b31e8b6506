using UnityEngine;

public class VisibleDetector : MonoBehaviour {
    public bool flagVisible = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Unity calls these only for an object with a Renderer, and editor scene views count as
    /// visible too.
    /// </summary>
    void OnBecameVisible()
    {
        flagVisible = true;
        print("OnBecamVisible");
    }
    void OnBecameInvisible()
    {
        flagVisible = false;
        print("OnBecamInvisible");
    }
}

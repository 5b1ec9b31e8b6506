/*
 * Updates a progress bar from the player's x distance to the object tagged End, filling the bar
 * and sliding a pointer across its parent's width.
 */
using UnityEngine;
using UnityEngine.UI;

public class TraceController : MonoBehaviour {
    public Image distScale;
    Vector3 endPos = new Vector3();
    float distStart, distCurr;
    Transform tPlayer;
    public RectTransform progressPointer;
    float width;

    // Use this for initialization
    void Start () {
        endPos = GameObject.FindGameObjectWithTag("End").transform.position;
        tPlayer = GameObject.FindGameObjectWithTag("Player").transform;
        distStart = tPlayer.position.x - endPos.x;
        width = progressPointer.transform.parent.GetComponent<RectTransform>().sizeDelta.x;
    }

    // Update is called once per frame
    void Update () {
        distCurr = tPlayer.position.x - endPos.x;
        // k is the fraction of the starting distance still left: 30 left of 100 gives a fill of
        // 0.7 and puts the pointer at 0.7 of the width.
        float k = distCurr/ distStart;
        distScale.fillAmount = 1-k;
        progressPointer.anchoredPosition = new Vector2(width-width*k, 0.3f);

    }
}

using UnityEngine;

/// <summary>
/// The rewarded-ad button: shows its loading mark while the reward object waits for an ad.
/// </summary>
public class GBNHZbtnReward : MonoBehaviour
{
    public GameObject prefReward;
    public GameObject objLoading;

    public void OnClick()
    {
        objLoading.SetActive(true);
        // The reward object fetches the ad in its Awake and calls EndLoading when it is done.
        GameObject reward = Instantiate(prefReward);
        reward.GetComponent<GBNHZshowReward>().btn = gameObject;
    }

    public void EndLoading()
    {
        objLoading.SetActive(false);
    }
}

using UnityEngine;

//<summary>
//This Class Shows or Hides the Special Offer Prompt.
//</summary>
public class RewardTimeCount : MonoBehaviour
{
    [Header("Spacial Offer Prompt")]
    public GameObject SpacialPrompt;

    public void SpacialOfferPrompt(bool Active)
    {
        SpacialPrompt.SetActive(Active);
    }
}

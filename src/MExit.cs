/*
 * Sets up an exit confirmation dialog. Confirming sets AdsManager's exit flag and shows an
 * interstitial, and cancelling hides the dialog.
 */
using UnityEngine;

public class MExit : MonoBehaviour
{
    public MButton accessBtn;
    public MButton cancelBtn;
    public MLabel text;
    public GameObject back;
    // Use this for initialization
    void Start()
    {
        text.text = "Are you sure?";

        accessBtn.onClick = delegate(MButton o)
        {
            AdsManager.Instance.exitAds = true;
            AdsManager.Instance.ShowInterstitial();
        };

        cancelBtn.onClick = delegate(MButton o)
        {
            gameObject.SetActive(false);
        };

        // Half transparency dims the backdrop behind the dialog.
        back.GetComponent<MSprite>().alpha = 0.5f;
    }


    // Update is called once per frame
    void Update()
    {
    }
}

/*
 * Animates a share menu and its social buttons. OnSocialBtnClick scales Share_DropDown between
 * zero and one with iTween, while ShareButton and showButtons each flip the shared
 * shareButtonToggle flag, one playing the buttons' movements forward or in reverse, the other
 * activating or hiding them, so a call to one changes which branch the next call to the other
 * takes.
 */
using UnityEngine;

public class SocialMediaButtonsHandler : MonoBehaviour
{

    #region Public GameObject References

    public GameObject Share_DropDown;

    #endregion

    private bool shareButtonToggle = false;

    public ITweenMagic facebookButton;
    public ITweenMagic twitterButton;
    public ITweenMagic connectline;


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void ShareMenuZoomIn()
    {
        iTween.ScaleTo(Share_DropDown, Vector3.one, 0.1f);
    }

    void ShareMenuZoomOut()
    {
        iTween.ScaleTo(Share_DropDown, new Vector3(0, 0, 0), 0.5f);
    }

    public  void OnSocialBtnClick()
    {
        // Vector3.Equals needs exact components, so clicks while a scale tween is mid-way match
        // neither branch and are ignored.
        if (Share_DropDown.transform.localScale.Equals(Vector3.zero))
        {
            ShareMenuZoomIn();
        }
       else if (Share_DropDown.transform.localScale.Equals(Vector3.one))
        {
            ShareMenuZoomOut();

        }
    }

    public void ShareButton()
    {
        // The flag starts false, so the first call plays forward.
        shareButtonToggle = !shareButtonToggle;
        if (shareButtonToggle)
        {
            facebookButton.PlayForwardUIMovement();
            twitterButton.PlayForwardUIMovement();
            connectline.PlayForwardUIMovement();
        }
        else
        {
            facebookButton.PlayReverseUIMovement();
            twitterButton.PlayReverseUIMovement();
            connectline.PlayReverseUIMovement();
        }
    }

    public void showButtons()
    {
        shareButtonToggle = !shareButtonToggle;
        if (shareButtonToggle)
        {
            facebookButton.gameObject.SetActive(true);
            twitterButton.gameObject.SetActive(true);
        }
        else
        {
            facebookButton.gameObject.SetActive(false);
            twitterButton.gameObject.SetActive(false);
        }
    }
}

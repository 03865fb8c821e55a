/*
 * Switches the main camera between an aerial view, where SmoothFollow trails the player, and a
 * back view, where the camera is parented to the player's camTargetBack, and swaps the active
 * character between kong and golem. ChangePlayer moves the new character to the old one's position
 * and rotation and stores it in References.player before calling ChangeCameraPosition. That order
 * matters because both views write a turn offset into the current References.player. Since
 * ChangeCameraPosition always flips the view, every player swap also changes the view.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

public class CameraPosition : MonoBehaviour
{
    public CamStats aerialViewCamPositon;

    public CamStats backViewCamPositon;

    public GameObject kong, golem;

    public Text fov;

    /// <summary>
    /// Starts true, so the first toggle goes to the back view.
    /// </summary>
    private bool aerialView = true;

    private bool callTutorialOnce = true;

    public void ChangeCameraPosition()
    {
        if (aerialView)
        {
            aerialView = false;
            // SmoothFollow is turned off so its LateUpdate does not move the camera away from its
            // new parent.
            Camera.main.GetComponent<SmoothFollow>().enabled = false;
            Camera.main.transform.parent = SingletonForScripts<References>.Instance.player.GetComponent<ThirdPersonCharacter>().camTargetBack.transform;
            Camera.main.transform.localPosition = Vector3.zero;
            Camera.main.transform.localEulerAngles = Vector3.zero;
            SingletonForScripts<References>.Instance.player.GetComponent<ThirdPersonCharacter>().turnOffset = backViewCamPositon.playerTurnOffset;
        }
        else
        {
            aerialView = true;
            // Unparenting lets SmoothFollow place the camera in world space again.
            Camera.main.transform.parent = null;
            SetPositon(aerialViewCamPositon);
        }
        // The flag limits this tutorial step change to once per component: step 3 closes at once
        // and step 4 opens after three seconds.
        if(TutorialManager.instance.isTutorialActive && callTutorialOnce)
        {
            callTutorialOnce = false;
            StartCoroutine(TutorialManager.instance.DeActiveTutorial(3, 0f));
            StartCoroutine(TutorialManager.instance.ActiveTutorial(4, 3f));
        }
    }

    private void SetPositon(CamStats cs)
    {
        Camera.main.GetComponent<SmoothFollow>().enabled = true;
        Camera.main.GetComponent<SmoothFollow>().height = cs.height;
        Camera.main.GetComponent<SmoothFollow>().distance = cs.distance;
        Camera.main.GetComponent<SmoothFollow>().rotationDamping = cs.rotationDamping;
        SingletonForScripts<References>.Instance.player.GetComponent<ThirdPersonCharacter>().turnOffset = cs.playerTurnOffset;
    }

    #region player selection
    public void ChangePlayer()
    {
        if (kong.activeInHierarchy)
        {
            ChangePlayer(golem, kong);
        }
        else
        {
            ChangePlayer(kong, golem);
        }
    }

    /// <summary>
    /// The new character is activated only after it takes the old one's pose. Swapping while in the
    /// aerial view ends in the back view on the new character.
    /// </summary>
    private void ChangePlayer(GameObject newPlayer, GameObject oldPlayer)
    {
        Camera.main.GetComponent<SmoothFollow>().target = newPlayer.GetComponent<ThirdPersonCharacter>().camTargetAerial.transform;
        // The camera may sit under the old player's camTargetBack; it is detached first so it
        // isn't deactivated with it.
        Camera.main.transform.parent = null;
        oldPlayer.SetActive(false);
        newPlayer.transform.position = oldPlayer.transform.position;
        newPlayer.transform.eulerAngles = oldPlayer.transform.eulerAngles;
        newPlayer.SetActive(true);
        SingletonForScripts<References>.Instance.player = newPlayer;
        ChangeCameraPosition();
    }
    #endregion

    public void ChangeDistance(float val)
    {
        // Adds val to the current value, so a negative val narrows the view; for example 60 with
        // val -5 gives 55.
        GetComponent<Camera>().fieldOfView += val;
        fov.text = GetComponent<Camera>().fieldOfView.ToString();
    }

    /// <summary>
    /// distance, height and rotationDamping are copied into SmoothFollow by SetPositon.
    /// playerTurnOffset is written to the player in both views.
    /// </summary>
    [System.Serializable]
    public class CamStats
    {
        public float distance;

        public float height;

        public float rotationDamping;

        public float playerTurnOffset;
    }
}

using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    /// <summary>
    /// The player's control: turns the on-screen joystick into a move relative to the main camera's
    /// heading and hands it to ThirdPersonCharacter each fixed step.
    /// </summary>
    [RequireComponent(typeof (ThirdPersonCharacter))]
    public class ThirdPersonUserControl : MonoBehaviour
    {
        /// <summary>
        /// Set by AttackController while rage mode runs.
        /// </summary>
        [HideInInspector]
        public bool isRageActive;

        private ThirdPersonCharacter m_Character;
        private Transform m_Cam;

        /// <summary>
        /// The first move closes the tutorial's first step, as attacking closes the next one.
        /// </summary>
        private bool callTutorialOnce = true;

        private void Start()
        {
            m_Character = GetComponent<ThirdPersonCharacter>();
            if (Camera.main != null)
                m_Cam = Camera.main.transform;
        }

        private void FixedUpdate()
        {
            float h = CrossPlatformInputManager.GetAxis("Horizontal");
            float v = CrossPlatformInputManager.GetAxis("Vertical");

            Vector3 move;
            if (m_Cam != null)
            {
                // The camera's heading on the ground plane, so its pitch doesn't slow the move.
                Vector3 camForward = Vector3.Scale(m_Cam.forward, new Vector3(1, 0, 1)).normalized;
                move = v * camForward + h * m_Cam.right;
            }
            else
            {
                move = v * Vector3.forward + h * Vector3.right;
            }

            if (move.magnitude > 0f && callTutorialOnce && TutorialManager.instance && TutorialManager.instance.isTutorialActive)
            {
                callTutorialOnce = false;
                StartCoroutine(TutorialManager.instance.DeActiveTutorial(0, 0f));
                StartCoroutine(TutorialManager.instance.ActiveTutorial(1, 3f));
            }

            m_Character.Move(move, false, false);
        }
    }
}

using System;
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    /// <summary>
    /// This class is modifyed third person character
    /// </summary>

    [RequireComponent(typeof (Rigidbody))]
    [RequireComponent(typeof (CapsuleCollider))]
    [RequireComponent(typeof (Animator))]
    public class ThirdPersonCharacter : MonoBehaviour
    {
        [SerializeField] float m_MovingTurnSpeed = 360;
        [SerializeField] float m_StationaryTurnSpeed = 180;
        [SerializeField] float m_JumpPower = 12f;
        [Range(1f, 4f)][SerializeField] float m_GravityMultiplier = 2f;
        [SerializeField] float m_RunCycleLegOffset = 0.2f; //specific to the character in sample assets, will need to be modified to work with others
        [SerializeField] float m_MoveSpeedMultiplier = 1f;
        [SerializeField] float m_AnimSpeedMultiplier = 1f;
        [SerializeField] float m_GroundCheckDistance = 0.1f;
		[HideInInspector]
		public bool canMove = true;
        Rigidbody m_Rigidbody;
        Animator m_Animator;
        bool m_IsGrounded;
        float m_OrigGroundCheckDistance;
        const float k_Half = 0.5f;
        float m_TurnAmount;
        float m_ForwardAmount;
        Vector3 m_GroundNormal;
        float m_CapsuleHeight;
        Vector3 m_CapsuleCenter;
        CapsuleCollider m_Capsule;
        bool m_Crouching;
        Vector3 charMove;
		/// <summary>
		/// To check player sprinting or running
		/// </summary>
		[HideInInspector]
		public bool sprint;
		/// <summary>
		/// The cam target for back layout
		/// </summary>
		public GameObject camTargetBack;
		/// <summary>
		/// The cam target for aerial layout
		/// </summary>
		public GameObject camTargetAerial;
		/// <summary>
		/// The sprint speed multiplier
		/// </summary>
		public float sprintSpeedMultiplier = 10f;
		/// <summary>
		/// Offset that will add to player rotation can be used of slowing down or fastening the player rotation
		/// </summary>
		public float turnOffset = 1f;
		/// <summary>
		/// Offset for rotation speed
		/// </summary>
		public float turnSpeedOffset = 1f;

        /// <summary>
        /// Sometimes animation change player y position and player will be floatingwith that condition we will use this yPosition and hold player position until it down 
        /// </summary>
        float fixedYPosition = -2f;

		void Awake()
        {
            
            m_Animator = GetComponent<Animator>();
            m_Rigidbody = GetComponent<Rigidbody>();
            m_Capsule = GetComponent<CapsuleCollider>();
            m_CapsuleHeight = m_Capsule.height;
            m_CapsuleCenter = m_Capsule.center;

            m_Rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
            m_OrigGroundCheckDistance = m_GroundCheckDistance;
            m_IsGrounded = true;
			m_Animator.applyRootMotion = true;
			Invoke("GetFixedYPosition", 5f);

        }

		void GetFixedYPosition()
		{
			fixedYPosition = transform.position.y;
		}

		/// <summary>
		/// Main move function contain rotation,extraRotationto animate upperBody based on moveVector
		/// </summary>
		public void Move(Vector3 move, bool crouch, bool jump)
        {
			if (!canMove)
			{
				return;
			}
            if (move.magnitude > 1f) move.Normalize();
            move = transform.InverseTransformDirection(move);
            move = Vector3.ProjectOnPlane(move, m_GroundNormal);
            m_TurnAmount = Mathf.Atan2(move.x, move.z);
			
			if (sprint)
			{
				if (move.z != 0)
				{
					m_ForwardAmount = 1f;
					move.z = 1f;
				}
				else
				{
					m_ForwardAmount = 0f;
				}
			}
			else {
				if (move.z != 0)
				{
					m_ForwardAmount = 0.5f;
					move.z = 0.5f;
				}
				else
				{
					m_ForwardAmount = 0;
				}
			}



            ApplyExtraTurnRotation();
            
            if (m_IsGrounded)
            {
                HandleGroundedMovement(crouch, jump);
            }
            else
            {
                HandleAirborneMovement();
                // Only an airborne character looks for the ground; a grounded one is held at
                // fixedYPosition.
                CheckGroundStatus();
            }

            ScaleCapsuleForCrouching(crouch);
            PreventStandingInLowHeadroom();

			
			
			charMove = move;
			UpdateAnimator(move);
			OnAnimatorTest();
        }

		/// <summary>
		/// Capsule scale used when player not standing or jumping(falling)
		/// </summary>
		void ScaleCapsuleForCrouching(bool crouch)
        {
            if (m_IsGrounded && crouch)
            {
                if (m_Crouching) return;
                m_Capsule.height = m_Capsule.height / 2f;
                m_Capsule.center = m_Capsule.center / 2f;
                m_Crouching = true;
            }
            else
            {
                Ray crouchRay = new Ray(m_Rigidbody.position + Vector3.up * m_Capsule.radius * k_Half, Vector3.up);
                float crouchRayLength = m_CapsuleHeight - m_Capsule.radius * k_Half;
                if (Physics.SphereCast(crouchRay, m_Capsule.radius * k_Half, crouchRayLength, Physics.AllLayers, QueryTriggerInteraction.Ignore))
                {
                    m_Crouching = true;
                    return;
                }
                m_Capsule.height = m_CapsuleHeight;
                m_Capsule.center = m_CapsuleCenter;
                m_Crouching = false;
            }
        }
		/// <summary>
		/// Used when player not standing for example used in slope
		/// </summary>
        void PreventStandingInLowHeadroom()
        {
            // prevent standing up in crouch-only zones
            if (!m_Crouching)
            {
                Ray crouchRay = new Ray(m_Rigidbody.position + Vector3.up * m_Capsule.radius * k_Half, Vector3.up);
                float crouchRayLength = m_CapsuleHeight - m_Capsule.radius * k_Half;
                if (Physics.SphereCast(crouchRay, m_Capsule.radius * k_Half, crouchRayLength, Physics.AllLayers, QueryTriggerInteraction.Ignore))
                {
                    m_Crouching = true;
                }
            }
        }
		/// <summary>
		/// Updating animator settings like speeds and bools
		/// </summary>
 
        void UpdateAnimator(Vector3 move)
        {
            // update the animator parameters
            m_Animator.SetFloat("Forward", m_ForwardAmount, 0.1f, Time.deltaTime);
            m_Animator.SetFloat("Turn", m_TurnAmount, 0.1f, Time.deltaTime);
            m_Animator.SetBool("OnGround", m_IsGrounded);
            if (!m_IsGrounded)
            {
                m_Animator.SetFloat("Jump", m_Rigidbody.velocity.y);
            }

            // calculate which leg is behind, so as to leave that leg trailing in the jump animation
            // (This code is reliant on the specific run cycle offset in our animations,
            // and assumes one leg passes the other at the normalized clip times of 0.0 and 0.5)
            float runCycle =
                Mathf.Repeat(
                    m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime + m_RunCycleLegOffset, 1);
            float jumpLeg = (runCycle < k_Half ? 1 : -1) * m_ForwardAmount;
            if (m_IsGrounded)
            {
             }

            // the anim speed multiplier allows the overall speed of walking/running to be tweaked in the inspector,
            // which affects the movement speed because of the root motion.
            if (m_IsGrounded && move.magnitude > 0)
            {
                m_Animator.speed = m_AnimSpeedMultiplier;
            }
            else
            {
                // don't use that while airborne
                m_Animator.speed = 1;
            }
        }
		/// <summary>
		/// Handling airborneMovemnt
		/// </summary>
        void HandleAirborneMovement()
        {
            // apply extra gravity from multiplier:
            Vector3 extraGravityForce = (Physics.gravity * m_GravityMultiplier) - Physics.gravity;
            m_Rigidbody.AddForce(extraGravityForce);
            m_GroundCheckDistance = m_Rigidbody.velocity.y < 0 ? m_OrigGroundCheckDistance : 0.01f;
        }
		/// <summary>
		/// Handling Movement when player not standing or jumping(falling)
		/// </summary>
        void HandleGroundedMovement(bool crouch, bool jump)
        {
		
            // check whether conditions are right to allow a jump:
            if (jump && !crouch)
            {

				if (m_Animator.GetCurrentAnimatorStateInfo(0).IsName("Grounded"))
				{
					m_Rigidbody.velocity = new Vector3(m_Rigidbody.velocity.x, m_JumpPower, m_Rigidbody.velocity.z);
					m_IsGrounded = false;
					m_Animator.applyRootMotion = false;
					m_GroundCheckDistance = 0.1f;
				}
                
            }
        }
		/// <summary>
		/// Third person rotation
		/// </summary>
        void ApplyExtraTurnRotation()
        {
            // help the character turn faster (this is in addition to root rotation in the animation)
            float turnSpeed = Mathf.Lerp(m_StationaryTurnSpeed, m_MovingTurnSpeed, (m_ForwardAmount + turnSpeedOffset));
			if (GetComponent<ThirdPersonUserControl>().isRageActive)
			{
				turnSpeed = 0f;

			}
			transform.Rotate(0, (m_TurnAmount * turnOffset) * turnSpeed * Time.deltaTime, 0);
        }

		public void OnAnimatorTest()
		{
			if (m_IsGrounded && Time.deltaTime > 0)
			{
				Vector3 velocity = Vector3.zero;
				if (sprint)
				{
					velocity = transform.forward * Mathf.Clamp(charMove.magnitude, -1f, 1f) * sprintSpeedMultiplier;
				}
				else {
					velocity = transform.forward* Mathf.Clamp(charMove.magnitude,-.5f,.5f) * m_MoveSpeedMultiplier;
				}
				if (!canMove)
				{
					velocity = Vector3.zero;
				}
				velocity.y = 0;
				transform.position = new Vector3(transform.position.x, fixedYPosition, transform.position.z);
				m_Rigidbody.velocity = velocity;
			}
		}

        void CheckGroundStatus()
        {
            RaycastHit hitInfo;
#if UNITY_EDITOR
            // helper to visualise the ground check ray in the scene view
            Debug.DrawLine(transform.position + (Vector3.up * 0.1f), transform.position + (Vector3.up * 0.1f) + (Vector3.down * m_GroundCheckDistance));
#endif

			if (Physics.Raycast(transform.position + (Vector3.up * 0.1f), Vector3.down, out hitInfo, m_GroundCheckDistance))
			{

				m_GroundNormal = hitInfo.normal;
				m_IsGrounded = true;
				m_Animator.applyRootMotion = true;
			}
			else
			{
				m_IsGrounded = false;
				m_GroundNormal = Vector3.up;
				m_Animator.applyRootMotion = false;
			}
        }
    }
}

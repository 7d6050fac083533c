/*
 * Makes an AI-driven character follow the object tagged Player and join its fights. Awake caches
 * the AI and character components, and Start finds the player. OnEnable and OnDisable subscribe
 * HelpToCharacter to NPC damage events. When the player is hit, or the player hits someone else,
 * HelpToCharacter stores that character as _attackTarget. FixedUpdate then keeps the AI attacking
 * it, and goes back to following the player once the target reference is null.
 */
using System;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

    public class Ally : MonoBehaviour
    {

        
        /// <summary>
        /// When false, damage events are ignored and the ally only follows the player.
        /// </summary>
        [SerializeField] bool _isHelpingAttack;

        Transform _player;
        
        AICharacter _ai;

        GTAThirdPersonCharacter _tpc;

        Transform _attackTarget;

        void Awake()
        {
	        _ai = GetComponent<AICharacter>();
	        _tpc = GetComponent<GTAThirdPersonCharacter>();
        }



        private void Start()
        {
	        _player = GameObject.FindGameObjectWithTag("Player").transform;
        }

        private void FixedUpdate()
        {
	        // Calls Attack again only when the AI's own target differs, so the same command is not
	        // sent every physics step.
	        if (_attackTarget != null && _ai.AttackTarget != _attackTarget)
	        {
		        _ai.Attack(_attackTarget);
	        }
	        
	        if (_attackTarget == null  )
	        {
		        _ai.Follow(_player);
	        }
        }

        

        void OnEnable()
        {
            if (NPCEventMaster.Instance != null)
            {
                NPCEventMaster.Instance.OnNPCDamaged += HelpToCharacter;
            }
        }

        void OnDisable()
        {
            if (NPCEventMaster.Instance != null)
            {
                NPCEventMaster.Instance.OnNPCDamaged -= HelpToCharacter;
            }
        }

        void HelpToCharacter(CharLife victim, GameObject damager)
        {
            if (_isHelpingAttack)
            {
	            if (victim.Equals(_player.GetComponent<CharLife>()))
	            {
		            CharLife damagerChar = damager.GetComponentInParent<CharLife>();
		            // Skips itself, so the ally never targets itself when its own hit lands on the
		            // player.
		            if (damagerChar != null && !damagerChar.Equals(GetComponent<CharLife>()))
		            {
			            _ai.Attack(damagerChar.transform);
			            _attackTarget = damagerChar.transform;
		            }
	            }

	            // Second case: the player is the damager, so the ally attacks the victim, again
	            // skipping itself.
	            if (damager.GetComponentInParent<CharLife>() != null && damager.GetComponentInParent<CharLife>().Equals(_player.GetComponent<CharLife>()) && victim != null && !victim.Equals(GetComponent<CharLife>()))
	            {
		            _ai.Attack(victim.transform);
		            _attackTarget = victim.transform;
	            }
            }
        }
    }

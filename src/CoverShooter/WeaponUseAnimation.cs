/*
 * Links an animator state to the CharacterMotor stored for its Animator in animatorToMotorMap.
 * Entering the state sets internalIsToolAnimation; leaving clears it and calls InputUseWeapon. The
 * dictionary indexer throws if the animator has no entry.
 */
using UnityEngine;

namespace CoverShooter
{
    /// <summary>State machine behaviour that attaches to states in an animator controller.</summary>
    public class WeaponUseAnimation : StateMachineBehaviour
    {
        [Tooltip("Moment inside the animation when the weapon is used."), Range(0, 1)]
        public float Moment = 0.5f;


        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            CharacterMotor.animatorToMotorMap[animator].internalIsToolAnimation = true;
        }


        public override void OnStateExit(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
        {
            CharacterMotor.animatorToMotorMap[animator].internalIsToolAnimation = false;
            CharacterMotor.animatorToMotorMap[animator].InputUseWeapon();
        }


        public override void OnStateIK(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
        {
            // This runs on each IK pass. Once normalizedTime reaches Moment (0.5 is halfway),
            // InputUseWeapon is called on every later pass as well, not just once.
            if (animatorStateInfo.normalizedTime >= Moment) CharacterMotor.animatorToMotorMap[animator].InputUseWeapon();
        }
    }
}

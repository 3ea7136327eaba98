/*
 * Runs the character's weapon unequip from an Animator state: the motor mapped to this animator is
 * told to unequip once normalized time reaches Put, and again when the state exits.
 */
using UnityEngine;

namespace CoverShooter
{
    public class UnequipAnimation : StateMachineBehaviour
    {
        #region Inpector

        [Tooltip("Normalized time in the animation when to put the weapon away.")]
        [Range(0.0f, 1.0f)]
        public float Put = 0.6f;

        #endregion

        #region Animator Methods

        public override void OnStateExit(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
        {
            CharacterMotor.animatorToMotorMap[animator].InputUnequip();
        }

        public override void OnStateIK(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
        {
            // OnStateIK runs only on layers with IK Pass enabled, and this fires on every IK frame
            // from Put onward, e.g. from 60% of the clip with the default 0.6.
            if (animatorStateInfo.normalizedTime >= Put)
            {
                CharacterMotor.animatorToMotorMap[animator].InputUnequip();
            }
        }

        #endregion
    }
}

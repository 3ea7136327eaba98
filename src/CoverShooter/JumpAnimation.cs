/*
 * Ends a jump from an animator state: once normalized time reaches End, and again on state exit,
 * the motor mapped to this animator gets its jump-ending input.
 */
using UnityEngine;
namespace CoverShooter
{
    /// <summary>Tells the character motor when to end jumping using animations.</summary>
    public class JumpAnimation : StateMachineBehaviour
    {
        [Tooltip("Moment during the animation when to end the process."), Range(0, 1)]
        public float End = 0.75f;
        public override void OnStateIK(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
        {
            // normalizedTime goes past 1 when the state loops, so after End is reached the call
            // repeats on each IK pass.
            if (animatorStateInfo.normalizedTime >= End)
            {
                CharacterMotor.animatorToMotorMap[animator].InputEndJump();
            }
        }
        public override void OnStateExit(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
        {
            CharacterMotor.animatorToMotorMap[animator].InputEndJump();
        }
    }
}

/*
 * Links an animator state to its character motor: entering the state starts the motor's hit
 * reaction, and leaving it cancels that reaction with 0.3 and false.
 */
using UnityEngine;

namespace CoverShooter
{
    public class GetHitAnimation : StateMachineBehaviour
    {
        public override void OnStateEnter(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
        {
            CharacterMotor.animatorToMotorMap[animator].InputGetHit();
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
        {
            CharacterMotor.animatorToMotorMap[animator].CancelGetHit(0.3f, false);
        }
    }
}

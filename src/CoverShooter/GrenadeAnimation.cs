/*
 * Keeps the motor's internalIsGrenadeAnimation flag true only while the attached animator state is
 * active, finding the motor through CharacterMotor.animatorToMotorMap on both enter and exit.
 */
using UnityEngine;

namespace CoverShooter
{
    public class GrenadeAnimation : StateMachineBehaviour
    {
        public override void OnStateEnter(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
        {
            CharacterMotor.animatorToMotorMap[animator].internalIsGrenadeAnimation = true;
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
        {
            CharacterMotor.animatorToMotorMap[animator].internalIsGrenadeAnimation = false;
        }
    }
}

/*
 * Animator state callback that makes the animator's CharacterMotor throw: found through
 * animatorToMotorMap, InputThrow is called on every IK pass once normalized time reaches Moment,
 * and once more when the state exits.
 */
using UnityEngine;

namespace CoverShooter {


  // 动画参数回调
  public class ThrowAnimation : StateMachineBehaviour {
    // Moment inside the animation when the weapon is used.
    [Tooltip("Moment inside the animation when the weapon is used."), Range(0, 1)]
    public float Moment = 0.5f;

    // 播放的最后一帧回调
    override public void OnStateExit(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex) {
      CharacterMotor.animatorToMotorMap[animator].InputThrow();
    }

    // 动画更新 normalizedTime
    override public void OnStateIK(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex) {
      if (animatorStateInfo.normalizedTime >= Moment) {
        CharacterMotor.animatorToMotorMap[animator].InputThrow();
      }
    }
  }


}

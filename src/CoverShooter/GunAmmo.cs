/*
 * Writes the equipped gun's name and loaded bullet count into a sibling Text after each frame's
 * updates. In play mode it also shows or hides that Text based on whether the motor is alive and
 * has a gun equipped. ExecuteInEditMode lets the label refresh in the editor too, where visibility
 * is left alone.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CoverShooter
{
    [RequireComponent(typeof(Text))]
    [ExecuteInEditMode]
    public class GunAmmo : MonoBehaviour
    {
        [Tooltip("")]
        public CharacterMotor Motor;
        [Tooltip("Determines if the display is hidden when there is no gun.")]
        public bool HideWhenNone;
        [Tooltip("Determines if the display is hidden when the motor is dead.")]
        public bool HideWhenDead = true;

        private Text _text;

        private void Awake()
        {
            _text = GetComponent<Text>();
        }

        private void LateUpdate()
        {
            if (Motor == null) { return; }

            var gun = Motor.Weapon.Gun;
            // A gun that exists but isn't equipped counts as no gun, so the text keeps its last
            // value and may be hidden.
            if (!Motor.IsEquipped) { gun = null; }

            if (gun != null)
            {
                _text.text = gun.Name + " " + gun.LoadedBulletsLeft.ToString();
            }

            // Visibility.
            if(Application.isPlaying)
            {
                var visible = true;
                if (Motor == null)
                {
                    visible = !HideWhenNone;
                }
                else
                {
                    // Example: with both hide flags set, a living motor with no gun equipped is
                    // hidden, and a dead motor holding a gun is hidden too.
                    visible = (Motor.IsAlive || !HideWhenDead) &&
                              (gun != null || !HideWhenNone);
                }
                _text.enabled = visible;
            }
        }
    }
}

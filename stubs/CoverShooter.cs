// Stand-in for CoverShooter (a shooter asset): the character motor with its gun, and the
// crosshair's flag. The motor logs the inputs that it is given; the host's combat kills it.
using System.Collections.Generic;
using UnityEngine;

namespace CoverShooter
{
    public class Gun
    {
        public string Name;
        public int LoadedBulletsLeft;
    }

    public class WeaponDescription
    {
        public Gun Gun;
    }

    public class CharacterMotor : MonoBehaviour
    {
        public static Dictionary<Animator, CharacterMotor> animatorToMotorMap = new Dictionary<Animator, CharacterMotor>();

        public bool IsAlive = true;
        public bool IsEquipped = true;
        public WeaponDescription Weapon = new WeaponDescription();
        public bool internalIsGrenadeAnimation, internalIsToolAnimation;

        void Awake()
        {
            Animator animator = GetComponent<Animator>();
            if (animator != null) animatorToMotorMap[animator] = this;
        }

        public void InputGetHit() => Debug.Log(gameObject.name + ": get hit");
        public void CancelGetHit(float time, bool immediate) => Debug.Log(gameObject.name + ": cancel get hit");
        public void InputEndJump() => Debug.Log(gameObject.name + ": end jump");
        public void InputThrow() => Debug.Log(gameObject.name + ": throw");

        public void InputUnequip()
        {
            IsEquipped = false;
            Debug.Log(gameObject.name + ": unequip");
        }

        // Fires one bullet of the equipped, loaded gun.
        public void InputUseWeapon()
        {
            if (IsEquipped && Weapon.Gun != null && Weapon.Gun.LoadedBulletsLeft > 0) Weapon.Gun.LoadedBulletsLeft--;
        }
    }

    public class Crosshair
    {
        public static bool GameComplete;
    }
}

using UnityEngine;
using CoverShooter;

/// <summary>
/// One mission: its enemies are the motors under this object. Raises gameplaymanager's failed flag
/// once the player dies, or its complete flag once every enemy is dead, then stops watching.
/// </summary>
public class MissionManager : MonoBehaviour {

    public CharacterMotor Player;

    CharacterMotor[] enemies;

    void Start () {
        enemies = GetComponentsInChildren<CharacterMotor>();
    }

    void Update () {
        if (!Player.IsAlive) {
            gameplaymanager.missionFailedFlag = true;
            enabled = false;
            return;
        }
        foreach (CharacterMotor enemy in enemies) {
            if (enemy.IsAlive) {
                return;
            }
        }
        gameplaymanager.missionCompleteFlag = true;
        enabled = false;
    }
}

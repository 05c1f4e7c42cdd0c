// Stand-in for the first-person shooter asset the game is built on: its player, input, health
// display and character damage, with only the members the game's scripts use. The asset's weapons,
// enemy AI and damage are not rebuilt.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public float hitPoints = 100;
}

public class InputControl : MonoBehaviour
{
    public bool sprintHold, selectNextPress, selectGrenPress, grenadeHold, reloadPress, crouchHold, zoomHold;
}

public class HealthText : MonoBehaviour
{
    public float healthGui;
}

public class CharacterDamage : MonoBehaviour { }

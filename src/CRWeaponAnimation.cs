/*
 * Holds animation clip names and two playback speeds in private fields, and defines an Awake with
 * an empty body.
 */
using UnityEngine;

public class CRWeaponAnimation : MonoBehaviour 
{
    private string Idle = "Idle";
    private string Reload = "Reload";
    private string Shoot = "Fire";
    private string TakeIn = "TakeIn";
    private string TakeOut = "TakeOut";

    private float FireAnimationSpeed = 1f;

    private float TakeInOutSpeed = 1f;
    private string PlayThis;
    private GameObject player;

    private GameObject qiang1;

    void Awake()
    {
 
    }
}

/*
 * At startup, hides either the Christmas or the normal variants of the bow, club and sword models
 * under the first-person weapon manager, according to the theme GrowthManagerKit reports.
 */
using UnityEngine;

public class CRThemeWeaponSelect : MonoBehaviour 
{
    // Use this for initialization
    void Start () 
    {
        // Only renderers are disabled, so the hidden models stay active and keep their transforms.
        // A theme matching neither branch hides nothing.
        if (GrowthManagerKit.GetCurTheme() == CRThemeType.ThemeNormal)
        {
            //隐藏xmas武器
            transform.Find("LookObject/Main Camera/Weapon Camera/WeaponManager/Bow/handother1/handright1/bowChristmas").gameObject.renderer.enabled = false;
            transform.Find("LookObject/Main Camera/Weapon Camera/WeaponManager/Club/handother1/handright1/mugunChristmas").gameObject.renderer.enabled = false;
            transform.Find("LookObject/Main Camera/Weapon Camera/WeaponManager/Sword/handother1/handright1/jianChristmas").gameObject.renderer.enabled = false;
        }
        else if (GrowthManagerKit.GetCurTheme() == CRThemeType.ThemeChristmas)
        {
            //隐藏非xmas武器
            transform.Find("LookObject/Main Camera/Weapon Camera/WeaponManager/Bow/handother1/handright1/bow").gameObject.renderer.enabled = false;
            // The Christmas variants keep rendering under the same parent paths.
            transform.Find("LookObject/Main Camera/Weapon Camera/WeaponManager/Club/handother1/handright1/mugun").gameObject.renderer.enabled = false;
            transform.Find("LookObject/Main Camera/Weapon Camera/WeaponManager/Sword/handother1/handright1/jian").gameObject.renderer.enabled = false;
        }
    }
    
    // Update is called once per frame
    void Update () 
    {
    }
}

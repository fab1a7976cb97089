/*
 * Keeps exactly one of six held items (hand, sword, bow, club, ladder, valve) visible on a player
 * model's right hand. Start picks the normal or Christmas hand rig from pInfo.mThemeType, hides
 * the other rig, caches the six children of the chosen rig and shows a starting item by tag: sword
 * for "Cop", hand for "Robber". Other scripts then write weaponSelectName. Update compares it each
 * frame with tempWeaponName, the last name it acted on, and swaps visibility only when the two
 * differ.
 */
using UnityEngine;

public class CRMillorPlayerWeaponSelect : MonoBehaviour 
{
    /// <summary>
    /// Last name Update acted on. It starts as the tag's default item, or null for other tags, so
    /// each new request is noticed once.
    /// </summary>
    private string tempWeaponName;
    
    /// <summary>
    /// Cached in Start from the chosen theme rig. Update dereferences these fields, so Start must
    /// have found them first.
    /// </summary>
    private GameObject hand;
    private GameObject sword;
    private GameObject bow;
    private GameObject club;
    private GameObject ladder;
    private GameObject valve;
    
    /// <summary>
    /// Must be assigned before Start, which reads its theme to decide which rig to use.
    /// </summary>
    public CRPlayerInfo pInfo;
    /// <summary>
    /// Written by other code to request an item. Names outside the six cases are recorded but
    /// change nothing visible.
    /// </summary>
    public string weaponSelectName = "";

    private void Awake()
    {
    }
    
    private void Start() 
    {
        // Only the chosen rig stays active; the other is switched off so the two rigs don't show
        // together.
        if (pInfo.mThemeType == CRThemeType.ThemeNormal)
        {
            //xmas添加的道具
            transform.Find("Capsule/handother/handrightThemeChristmas").gameObject.SetActive(false);
            
            hand = transform.Find("Capsule/handother/handright/hand").gameObject;
            sword = transform.Find("Capsule/handother/handright/sword").gameObject;
            bow = transform.Find("Capsule/handother/handright/bow").gameObject;
            club = transform.Find("Capsule/handother/handright/club").gameObject;
            ladder = transform.Find("Capsule/handother/handright/ladder").gameObject;
            valve = transform.Find("Capsule/handother/handright/valve").gameObject;
        }
        else if (pInfo.mThemeType == CRThemeType.ThemeChristmas)
        {
            //xmas添加的道具
            transform.Find("Capsule/handother/handright").gameObject.SetActive(false);
            
            hand = transform.Find("Capsule/handother/handrightThemeChristmas/hand").gameObject;
            sword = transform.Find("Capsule/handother/handrightThemeChristmas/sword").gameObject;
            bow = transform.Find("Capsule/handother/handrightThemeChristmas/bow").gameObject;
            club = transform.Find("Capsule/handother/handrightThemeChristmas/club").gameObject;
            ladder = transform.Find("Capsule/handother/handrightThemeChristmas/ladder").gameObject;
            valve = transform.Find("Capsule/handother/handrightThemeChristmas/valve").gameObject;
            
        }
        
        
        
        // Tags other than "Cop" and "Robber" toggle nothing here, leaving the scene's own
        // visibility.
        if (gameObject.tag.Equals("Cop"))
        {
            sword.SetActive(true);
            hand.SetActive(false);
            bow.SetActive(false);
            club.SetActive(false);
            ladder.SetActive(false);
            valve.SetActive(false);
            tempWeaponName = "sword";
        }
        
        if (gameObject.tag.Equals("Robber"))
        {
            hand.SetActive(true);
            sword.SetActive(false);
            bow.SetActive(false);
            club.SetActive(false);
            ladder.SetActive(false);
            valve.SetActive(false);
            tempWeaponName = "hand";
        }
      
    }
    
    private void Update() 
    {
            // Example: a Cop starts showing "sword" while weaponSelectName is still "". The first
            // frame sets tempWeaponName to "", hits the default case, and the sword stays shown. A
            // later "bow" then hides the sword and shows the bow.
            if (weaponSelectName != tempWeaponName)
            {
                // Copied before the switch so an unmatched name is not checked again on later
                // frames.
                tempWeaponName = weaponSelectName;
                switch (tempWeaponName)
                {
                    case "hand":
                        hand.SetActive(true);
                        sword.SetActive(false);
                        bow.SetActive(false);
                        club.SetActive(false);
                        ladder.SetActive(false);
                        valve.SetActive(false);
                        break;
                    case "sword":
                        hand.SetActive(false);
                        sword.SetActive(true);
                        bow.SetActive(false);
                        club.SetActive(false);
                        ladder.SetActive(false);
                        valve.SetActive(false);
                        break;
                    case "bow":
                        hand.SetActive(false);
                        sword.SetActive(false);
                        bow.SetActive(true);
                        club.SetActive(false);
                        ladder.SetActive(false);
                        valve.SetActive(false);
                        break;
                    case "club":
                        hand.SetActive(false);
                        sword.SetActive(false);
                        bow.SetActive(false);
                        club.SetActive(true);
                        ladder.SetActive(false);
                        valve.SetActive(false);
                        break;
                    case "ladder":
                        hand.SetActive(false);
                        sword.SetActive(false);
                        bow.SetActive(false);
                        club.SetActive(false);
                        ladder.SetActive(true);
                        valve.SetActive(false);
                        break;
                    case "valve":
                        hand.SetActive(false);
                        sword.SetActive(false);
                        bow.SetActive(false);
                        club.SetActive(false);
                        ladder.SetActive(false);
                        valve.SetActive(true);
                        break;
                    // Unknown names leave whichever item is showing as it is.
                    default:
                        break;
                }
            }
    }
}

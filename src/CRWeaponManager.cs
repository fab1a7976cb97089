/*
 * Shows one weapon from a list at a time and switches weapons on input requests. Awake hides every
 * child and listed weapon, then takes the one at index. Update flags the matching player prop and,
 * while switching is allowed and the player is alive, acts on a pending CRInput request by weapon
 * name. SwitchWeapons uses SendMessage to tell the old weapon to deselect and the new one to
 * select.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CRWeaponManager : MonoBehaviour 
{
    public List<CRWeaponScript> allWeapons = new List<CRWeaponScript>();
    public CRWeaponScript SelectedWeapon;
    private GameObject defaultPrimaryWeap;
    private GameObject defaultSecondaryWeap;
    public int index = 0;
    private bool canSwitch = false;

    float SwitchTime = .5f;

    private Camera cam;

    private RaycastHit hit;
    
    public AudioClip takeInAudio;
    private string iconName = "";

    private GameObject UIRoot;

    private bool playerDieFlag = false;

    private CRSTProp m_Props;

    void Awake()
    {
        m_Props = new CRSTProp();
        
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < allWeapons.Count; i++)
        {
            allWeapons[i].gameObject.SetActive(false);
        }

        // Needs allWeapons to be non-empty and index in range, or this indexing throws.
        TakeFirstWeapon(allWeapons[index].gameObject);

        UIRoot = GameObject.Find("UIRoot");
    }

    void Update()
    {
        // Skips all work while time is paused or nearly so.
        if (Time.timeScale < 0.01)
            return;
        
        SelectedWeapon = allWeapons[index];

        //暂时加一个遍历做道具“效果”标记
        for (int i = 0; i < 6; i++)
        {
            // Assumes m_STProps has at least six entries. Each frame clears every flag, then
            // re-marks props whose icon name equals the held weapon, except "hand".
            CRPlayer.mInstance.m_STProps[i].PropSelected = false;

            if (SelectedWeapon.weaponName == CRPlayer.mInstance.m_STProps[i].PropIconName && SelectedWeapon.weaponName != "hand")
            {
                CRPlayer.mInstance.m_STProps[i].PropSelected = true;
            }
        }
        
        // With a single weapon there is nothing to switch to.
        if (allWeapons.Count < 2)
        {
            return;
        }

        if (canSwitch && !playerDieFlag) 
        {
            if (CRInput.mInstance.m_bSwitch)
            {
                // The request is consumed even when no weapon name matches, so an unknown icon
                // name is dropped.
                CRInput.mInstance.m_bSwitch = false;
                
                iconName = CRInput.mInstance.m_PropIconName;

                for (int i = 0; i < allWeapons.Count; i++)
                {
                    if (allWeapons[i].weaponName.Equals(iconName))
                    {
                        if (i != index)
                        {
                            SwitchWeapons(allWeapons[index].gameObject, allWeapons[i].gameObject);
                        }
                        
                        index = i;
                    }
                }
            }
        }
    }

    void TakeFirstWeapon(GameObject nextWeapon)
    {
        audio.clip = takeInAudio;
        audio.Play();
        
        nextWeapon.SetActive(true);
        nextWeapon.SendMessage("selectWeapon");
        canSwitch = true;
    }

    public void SwitchWeapons(GameObject currentWeapon, GameObject nextWeapon)
    {
        // canSwitch is cleared for the length of the swap and restored at the end.
        canSwitch = false;
        
        if (currentWeapon.active)
        {
            currentWeapon.SendMessage("deselectWeapon");
        }

        audio.clip = takeInAudio;
        audio.Play();
        
        currentWeapon.SetActive(false);
        nextWeapon.SetActive(true);
        
        nextWeapon.SendMessage("selectWeapon");

        canSwitch = true;
    }

    private void PlayerDie()
    {
        // Blocks switching in Update until PlayerRebirth clears the flag.
        playerDieFlag = true;
    }
    
    private void PlayerRebirth()
    {
        playerDieFlag = false;
    }
}

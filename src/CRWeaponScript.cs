using UnityEngine;

/// <summary>
/// One weapon of the CRWeaponManager, told by message when it is taken in and put away.
/// </summary>
public class CRWeaponScript : MonoBehaviour {

	public string weaponName;
	public bool isSelected = false;

	void selectWeapon()
	{
		isSelected = true;
	}

	void deselectWeapon()
	{
		isSelected = false;
	}
}

/*
 * On click, hands this button's ButtonName, set per button in the scene, to
 * UIStoreDirector.mInstance.BuyBtnPressed.
 */
using UnityEngine;

public class UIStoreBtnEvent : MonoBehaviour {

	public enum ButtonName
	{
		Nil,
		Item1,
		Item2,
		Item3,
		Item4,
		Item5,
		Item6,
		Item7,
		Item8,
		Store_ChristmasPack,
		Store_PotionpackBig,
		Store_PotionpackSmall
	}

	public ButtonName buttonName;

	void OnClick()
	{
		UIStoreDirector.mInstance.BuyBtnPressed(buttonName);
	}
}

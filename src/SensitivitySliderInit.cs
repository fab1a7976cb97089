/*
 * Keeps this object's UISlider matched to the saved Sensitivity setting by rereading it in Awake,
 * Start and every Update.
 */
using UnityEngine;

public class SensitivitySliderInit : MonoBehaviour
{
	private UISlider mSlider;

	private void Awake()
	{
		mSlider = this.gameObject.GetComponent<UISlider>();

		float sensitivity = PlayerPrefs.GetFloat("Sensitivity", 3.2f);
		
		// Maps sensitivity 1 to 7 onto 0 to 1; the default 3.2 gives 2.2 / 6 ≈ 0.367.
		mSlider.sliderValue = (sensitivity-1f) / 6.0f;
	}

	private void Start()
	{
		float sensitivity = PlayerPrefs.GetFloat("Sensitivity", 3.2f);
		
		mSlider.sliderValue = (sensitivity-1f) / 6.0f;
	}


	// Update is called once per frame
	private void Update () 
	{
				
		float sensitivity = PlayerPrefs.GetFloat("Sensitivity", 3.2f);
		
		mSlider.sliderValue = (sensitivity-1f) / 6.0f;
	}
}

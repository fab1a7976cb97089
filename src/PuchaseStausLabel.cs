/*
 * Mirrors UIStoreDirector's purchase status in this object's UILabel every frame, and turns a
 * success or failure message back to Nil after about six seconds.
 */
using UnityEngine;

public class PuchaseStausLabel : MonoBehaviour 
{

	/// <summary>
	/// Seconds spent while the status is Successful or Failed. It resets only when it passes 6, so
	/// time carries over if the status changes earlier.
	/// </summary>
	float fTime = 0f;
		
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// UIStoreDirector.mInstance must be set before this Update runs.
		if(UIStoreDirector.mInstance.purchaseStaus == UIStoreDirector.PurchaseStaus.Failed || UIStoreDirector.mInstance.purchaseStaus == UIStoreDirector.PurchaseStaus.Successful)
		{
			fTime += Time.deltaTime;

			if(fTime > 6.0f)
			{
				UIStoreDirector.mInstance.purchaseStaus = UIStoreDirector.PurchaseStaus.Nil;
				fTime = 0.0f;
				this.gameObject.GetComponent<UILabel>().color = Color.white;
			}

		}

		switch(UIStoreDirector.mInstance.purchaseStaus)
		{
		case UIStoreDirector.PurchaseStaus.Processing:
			this.gameObject.GetComponent<UILabel>().text = "Purchase processing...";
			break;
		case UIStoreDirector.PurchaseStaus.Successful:
			this.gameObject.GetComponent<UILabel>().text = "Purchase successful!";
			break;
		case UIStoreDirector.PurchaseStaus.Failed:
			this.gameObject.GetComponent<UILabel>().text = "Purchase failed : " + UIStoreDirector.mInstance.purchaseError;
			// The red color stays until the six-second reset sets it back to white; the other
			// statuses leave the color as it is.
			this.gameObject.GetComponent<UILabel>().color = Color.red;
			break;
		case UIStoreDirector.PurchaseStaus.Nil:
			this.gameObject.GetComponent<UILabel>().text = string.Empty;
			break;
			
		}

		
	}
}

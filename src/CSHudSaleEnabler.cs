/*
 * On enable, shows the sale strip only when the shop reports an event sale.
 */
using UnityEngine;

public class CSHudSaleEnabler : MonoBehaviour {

	public GameObject eventSaleStrip;

	void OnEnable()
	{
		SaleOffer offer = CSShopUI.GetSaleMode();

		eventSaleStrip.SetActive(offer == SaleOffer.EventSale);
	}
}

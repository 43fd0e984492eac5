/*
 * Sets a shop cell's visuals for the current sale mode. The event-sale face shows only for
 * EventSale, and the price strip switches to its weekend version only for WeekendSale, unless the
 * cell is flagged nonWeekSaleCell.
 */
using UnityEngine;

public class CSShopCell : MonoBehaviour {

	//variables
	//no sale
	public GameObject saleNoneObj;
	//event sale
	public GameObject saleEventObj;

	public bool nonWeekSaleCell;

	public GameObject nonWeekendSaleObj;
	public GameObject weekendSaleObj;

	public void UpdateCell(SaleOffer saleMode)
	{

		if(saleMode == SaleOffer.None)
		{
			saleNoneObj.SetActive(true);
			saleEventObj.SetActive(false);
		}else if(saleMode == SaleOffer.EventSale)
		{
			//handle the event sale
			saleEventObj.SetActive(true);
			saleNoneObj.SetActive(false);
		}else if(saleMode == SaleOffer.WeekendSale)
		{
			// A weekend sale keeps the normal face and differs only in the price strip.
			saleNoneObj.SetActive(true);
			saleEventObj.SetActive(false);
		}
		bool isWeekSale = saleMode ==  SaleOffer.WeekendSale? true: false;
		UpdatePriceStrip(isWeekSale);
	}

	void UpdatePriceStrip(bool isWeekSale)
	{
		// Cells flagged nonWeekSaleCell leave both strips as they are.
		if(nonWeekSaleCell == false)
		{
			weekendSaleObj.SetActive(isWeekSale);
			nonWeekendSaleObj.SetActive(!isWeekSale);
		}
	}
}

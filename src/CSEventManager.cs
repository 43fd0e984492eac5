using UnityEngine;

/// <summary>
/// The Christmas event: its award (event items on the table) and its sale each run from a start
/// day to an end day of the year, both included, set in the scene. A window whose end comes
/// before its start runs over the new year.
/// </summary>
public class CSEventManager : MonoBehaviour {

	public static CSEventManager Instance;

	public int awardStartMonth = 12, awardStartDay = 1;
	public int awardEndMonth = 12, awardEndDay = 31;
	public int saleStartMonth = 12, saleStartDay = 1;
	public int saleEndMonth = 12, saleEndDay = 31;

	void Awake()
	{
		Instance = this;
	}

	public bool IsEventAwardValid()
	{
		return IsTodayBetween(awardStartMonth, awardStartDay, awardEndMonth, awardEndDay);
	}

	public bool IsEventSaleValid()
	{
		return IsTodayBetween(saleStartMonth, saleStartDay, saleEndMonth, saleEndDay);
	}

	bool IsTodayBetween(int startMonth, int startDay, int endMonth, int endDay)
	{
		System.DateTime now = System.DateTime.Now;
		// Dates as month * 100 + day, so 24 December is 1224.
		int today = now.Month * 100 + now.Day;
		int start = startMonth * 100 + startDay;
		int end = endMonth * 100 + endDay;
		return start <= end ? (today >= start && today <= end) : (today >= start || today <= end);
	}
}

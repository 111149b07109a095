// Stand-in for the ValuePotion analytics SDK: events are recorded in a list.
using System.Collections.Generic;

public static class ValuePotionManager
{
	// Each event as "category|action|label|value".
	public static List<string> lstTrackedEvent = new List<string>();

	public static void TrackEvent(string strCategory, string strAction, string strLabel, double dValue)
	{
		lstTrackedEvent.Add(strCategory + "|" + strAction + "|" + strLabel + "|" + dValue);
	}
}

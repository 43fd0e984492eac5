using UnityEngine;

public static class CSVibrationManager
{
	public static void Vibrate()
	{
		Handheld.Vibrate();
	}
}

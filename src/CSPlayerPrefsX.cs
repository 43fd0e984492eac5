using UnityEngine;
using System.Globalization;

/// <summary>
/// PlayerPrefs for int arrays, vectors, rotations and bools. An int array is kept as one
/// comma-separated string under its key; a Vector3 or Quaternion as one float per component under
/// the key plus "_x", "_y", "_z" (and "_w"); a bool as 1 or 0.
/// </summary>
public static class CSPlayerPrefsX
{
	/// <summary>
	/// A missing key gives size copies of defaultValue; a stored array comes back as stored.
	/// </summary>
	public static int[] GetIntArray(string key, int defaultValue, int size)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			int[] fresh = new int[size];
			for (int i = 0; i < size; i++)
				fresh[i] = defaultValue;
			return fresh;
		}

		string stored = PlayerPrefs.GetString(key);
		if (stored == string.Empty)
			return new int[0];

		string[] parts = stored.Split(',');
		int[] values = new int[parts.Length];
		for (int i = 0; i < parts.Length; i++)
			values[i] = int.Parse(parts[i], CultureInfo.InvariantCulture);
		return values;
	}

	public static void SetIntArray(string key, int[] values)
	{
		string[] parts = new string[values.Length];
		for (int i = 0; i < values.Length; i++)
			parts[i] = values[i].ToString(CultureInfo.InvariantCulture);
		PlayerPrefs.SetString(key, string.Join(",", parts));
	}

	public static void SetVector3(string key, Vector3 value)
	{
		PlayerPrefs.SetFloat(key + "_x", value.x);
		PlayerPrefs.SetFloat(key + "_y", value.y);
		PlayerPrefs.SetFloat(key + "_z", value.z);
	}

	public static Vector3 GetVector3(string key)
	{
		return new Vector3(PlayerPrefs.GetFloat(key + "_x"), PlayerPrefs.GetFloat(key + "_y"), PlayerPrefs.GetFloat(key + "_z"));
	}

	public static void SetQuaternion(string key, Quaternion value)
	{
		PlayerPrefs.SetFloat(key + "_x", value.x);
		PlayerPrefs.SetFloat(key + "_y", value.y);
		PlayerPrefs.SetFloat(key + "_z", value.z);
		PlayerPrefs.SetFloat(key + "_w", value.w);
	}

	public static Quaternion GetQuaternion(string key)
	{
		return new Quaternion(PlayerPrefs.GetFloat(key + "_x"), PlayerPrefs.GetFloat(key + "_y"), PlayerPrefs.GetFloat(key + "_z"), PlayerPrefs.GetFloat(key + "_w"));
	}

	public static bool GetBool(string key, bool defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
	}

	public static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}
}

// Stand-in for iTween (the tweening library): ShakePosition moves nothing; it records the last shake asked for.
using System.Collections;
using UnityEngine;

public class iTween
{
	public static string LastShakeTarget;
	public static float LastShakeX;
	public static float LastShakeZ;
	public static float LastShakeTime;

	/// <summary>Records the target's name and the "x", "z" and "time" values of args.</summary>
	public static void ShakePosition (GameObject target, Hashtable args)
	{
		LastShakeTarget = target.name;
		LastShakeX = (float)args["x"];
		LastShakeZ = (float)args["z"];
		LastShakeTime = (float)args["time"];
	}
}

// Stand-in for NGUI's EventDelegate: a call of a named method (public or private) on a script, with optional
// arguments, such as a tween's onFinished list holds.
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;
	public object[] parameters;

	public EventDelegate (MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	/// <summary>Calls the method whose parameter count matches `parameters`; nothing when the target is gone.</summary>
	public void Execute ()
	{
		if (target == null)
			return;

		int count = (parameters != null) ? parameters.Length : 0;
		BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		for (System.Type type = target.GetType(); type != null; type = type.BaseType)
		{
			foreach (MethodInfo method in type.GetMethods(flags))
			{
				if (method.Name == methodName && method.GetParameters().Length == count)
				{
					method.Invoke(target, count > 0 ? parameters : null);
					return;
				}
			}
		}
		Debug.LogError("EventDelegate: " + target.GetType().Name + " has no method " + methodName + " taking " + count + " argument(s)");
	}
}

// NGUI stand-in written for this project: event delegates, buttons and triggers, and NGUITools.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using Object = UnityEngine.Object;

// A call to make later: a delegate, or a method named on a target script (found by reflection).
[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[Serializable]
	public class Parameter
	{
		public Object obj;
		public object value;
		public Type expectedType = typeof(void);
	}

	MonoBehaviour mTarget;
	string mMethodName;
	[NonSerialized] Callback mCallback;
	[NonSerialized] MethodInfo mMethod;
	[NonSerialized] Parameter[] mParameters;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public MonoBehaviour target
	{
		get { return mCallback != null ? mCallback.Target as MonoBehaviour : mTarget; }
		set { Rebind(value, methodName); }
	}

	// Setting the name binds the delegate to that method on the same target.
	public string methodName
	{
		get { return mCallback != null ? mCallback.Method.Name : mMethodName; }
		set { Rebind(target, value); }
	}

	// One entry per parameter of the method, made from its signature.
	public Parameter[] parameters
	{
		get
		{
			if (mParameters == null)
			{
				MethodInfo m = mCallback != null ? mCallback.Method : FindMethod();
				ParameterInfo[] ps = m != null ? m.GetParameters() : new ParameterInfo[0];
				mParameters = new Parameter[ps.Length];
				for (int i = 0; i < ps.Length; i++) mParameters[i] = new Parameter { expectedType = ps[i].ParameterType };
			}
			return mParameters;
		}
	}

	void Rebind(MonoBehaviour t, string name)
	{
		mCallback = null;
		mTarget = t;
		mMethodName = name;
		mMethod = null;
		mParameters = null;
	}

	MethodInfo FindMethod()
	{
		if (mMethod == null && mTarget != null && !string.IsNullOrEmpty(mMethodName))
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = mTarget.GetType(); t != null && mMethod == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(flags))
					if (m.Name == mMethodName) { mMethod = m; break; }
		}
		return mMethod;
	}

	// Makes the call; false when there is nothing to call (no method, or a destroyed target).
	public bool Execute()
	{
		if (mCallback != null)
		{
			Object o = mCallback.Target as Object;
			if (!ReferenceEquals(o, null) && o == null) return false;
			mCallback();
			return true;
		}
		if (mTarget == null) return false;
		MethodInfo m = FindMethod();
		if (m == null) return false;
		Parameter[] ps = parameters;
		object[] args = new object[ps.Length];
		for (int i = 0; i < ps.Length; i++) args[i] = Argument(ps[i]);
		try { m.Invoke(mTarget, args); }
		catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		return true;
	}

	static object Argument(Parameter p)
	{
		Type type = p.expectedType;
		object v = p.obj != null ? p.obj : p.value;
		if (type == typeof(GameObject) && v is Component) v = ((Component)v).gameObject;
		else if (typeof(Component).IsAssignableFrom(type) && v is GameObject) v = ((GameObject)v).GetComponent(type);
		if (v == null && type.IsValueType) v = Activator.CreateInstance(type);
		return v;
	}

	// Runs every delegate of the list (a copy of it, so the calls may change the list).
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray())
			if (d != null) d.Execute();
	}
}

public class UIWidgetContainer : MonoBehaviour { }

public class UIButtonColor : UIWidgetContainer { }

// A tap on a button executes onClick unless isEnabled is false (the example taps).
public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public bool isEnabled = true;
}

public class UIEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
}

public class UIPlaySound : MonoBehaviour
{
	public AudioClip audioClip;
}

public class UICamera : MonoBehaviour
{
	// No pointer holds anything down here.
	public static bool IsPressed(GameObject go) { return false; }
}

public static class NGUITools
{
	static float mSoundVolume = 1f;

	public static float soundVolume { get { return mSoundVolume; } set { mSoundVolume = value; } }

	// A new empty child object.
	public static GameObject AddChild(GameObject parent)
	{
		return Attach(parent, new GameObject());
	}

	// A clone of prefab as a child of parent, at the parent's origin (the clone keeps its "(Clone)" name).
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		return Attach(parent, (GameObject)Object.Instantiate(prefab));
	}

	static GameObject Attach(GameObject parent, GameObject go)
	{
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = new Vector3(1f, 1f, 1f);
		}
		return go;
	}

	// The first T on the object or one of its parents (found, never added), or null.
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T[] found = t.GetComponents<T>();
			if (found.Length > 0) return found[0];
		}
		return null;
	}

	public static void SetActive(GameObject go, bool state, bool compatibilityMode)
	{
		if (go != null) go.SetActive(state);
	}

	internal static float Clamp01(float v) { return v < 0f ? 0f : (v > 1f ? 1f : v); }
}

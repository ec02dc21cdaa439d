// Stand-in for the iTween package: ValueTo and MoveTo add a tween to the target that runs linearly,
// in scaled time unless "ignoretimescale" is set; ValueTo sends each value to the target's
// "onupdate" method.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Hashtable args;
	bool move, begun;
	float elapsed;
	Vector3 start;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		// An odd last argument is dropped; iTween's Hash logs an error and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		target.AddComponent<iTween>().args = args;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.move = true;
	}

	float Number(string key)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : 0f;
	}

	bool Flag(string key)
	{
		return args.ContainsKey(key) && (bool)args[key];
	}

	void Update()
	{
		elapsed += Flag("ignoretimescale") ? Time.unscaledDeltaTime : Time.deltaTime;
		float time = elapsed - Number("delay");
		if (time < 0f)
			return;
		// Without "time" the tween ends at once here; iTween defaults it to one second.
		float t = Number("time") > 0f ? Math.Min(1f, time / Number("time")) : 1f;
		if (move)
		{
			if (!begun)
				start = Flag("islocal") ? transform.localPosition : transform.position;
			begun = true;
			Vector3 to = (Vector3)args["position"];
			Vector3 position = t >= 1f ? to : start + (to - start) * t;
			if (Flag("islocal"))
				transform.localPosition = position;
			else
				transform.position = position;
		}
		else if (args.ContainsKey("onupdate"))
		{
			float from = Number("from"), to = Number("to");
			gameObject.SendMessage((string)args["onupdate"], t >= 1f ? to : from + (to - from) * t);
		}
		if (t >= 1f)
			Destroy(this);
	}
}

// Stand-in for the iTween tweening plug-in: MoveTo, ScaleTo, FadeTo and ShakeRotation as behaviours
// added to their target that work over the frames. Every ease type runs linearly.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInElastic }

	enum Kind { Move, Scale, Fade, Shake }

	Kind meKind;
	Vector3 mvFrom, mvTo;
	Quaternion mqStart;
	float mfTime, mfDelay, mfElapsed;
	bool mbBegun;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Add(target, Kind.Move, args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Add(target, Kind.Scale, args); }
	public static void FadeTo(GameObject target, Hashtable args) { Add(target, Kind.Fade, args); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Add(target, Kind.Shake, args); }

	static float Number(Hashtable args, string key, float fDefault)
	{
		return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : fDefault;
	}

	static void Add(GameObject target, Kind kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.meKind = kind;
		tween.mvTo = new Vector3(Number(args, "x", 0), Number(args, "y", 0), Number(args, "z", 0));
		if (kind == Kind.Fade) tween.mvTo.x = Number(args, "alpha", 0);
		tween.mfTime = Number(args, "time", 1f);
		tween.mfDelay = Number(args, "delay", 0f);
	}

	void Update()
	{
		mfElapsed += Time.deltaTime;
		if (mfElapsed < mfDelay) return;
		if (!mbBegun)
		{
			mbBegun = true;
			mvFrom = meKind == Kind.Move ? transform.position : meKind == Kind.Scale ? transform.localScale : new Vector3(Alpha, 0, 0);
			mqStart = transform.localRotation;
		}
		float t = mfTime > 0 ? Mathf.Clamp01((mfElapsed - mfDelay) / mfTime) : 1f;
		Vector3 v = Vector3.Lerp(mvFrom, mvTo, t);
		if (meKind == Kind.Move) transform.position = v;
		else if (meKind == Kind.Scale) transform.localScale = v;
		else if (meKind == Kind.Fade) Alpha = v.x;
		else
		{
			// Shakes about the start with a shrinking random swing, then comes back to it.
			Vector3 vSwing = new Vector3(Random.Range(-1f, 1f) * mvTo.x, Random.Range(-1f, 1f) * mvTo.y, Random.Range(-1f, 1f) * mvTo.z) * (1 - t);
			transform.localRotation = mqStart * Quaternion.Euler(vSwing);
		}
		if (t >= 1f) Destroy(this);
	}

	float Alpha
	{
		get { return GetComponent<Renderer>().material.color.a; }
		set
		{
			Material mat = GetComponent<Renderer>().material;
			Color c = mat.color;
			c.a = value;
			mat.color = c;
		}
	}
}

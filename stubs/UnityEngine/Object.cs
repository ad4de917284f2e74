// Stand-in for the game engine's object model (UnityEngine.Object, Component, Behaviour,
// MonoBehaviour, GameObject): only the members the game's scripts call. EngineHost.World runs them.
using System;
using System.Collections.Generic;
using EngineHost;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool mDestroyed;
		[NonSerialized] string mName;

		public virtual string name { get { return mName; } set { mName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			if (a is null) return b is null || b.mDestroyed;
			if (b is null) return a.mDestroyed;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && mDestroyed; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)World.Instantiate(original, null, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)World.Instantiate(original, position, rotation);
		}

		public static void Destroy(Object obj) { World.Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { World.Destroy(obj, t); }
		/// <summary>
		/// This stub casts to GameObject, so passing a component throws, whereas Unity accepts a
		/// component and keeps its GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) { ((GameObject)obj).mKeep = true; }
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public string tag { get { return mGameObject.tag; } }
		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }
		public T GetComponent<T>() where T : Component { return mGameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool mStarted;

		public void Invoke(string methodName, float time) { World.AddInvoke(this, methodName, time); }
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> mComponents = new List<Component>();
		[NonSerialized] internal bool mActiveSelf = true;
		[NonSerialized] internal bool mPrefab;
		[NonSerialized] internal bool mKeep;
		[NonSerialized] internal long mOrder;

		public string tag = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			World.Register(this);
			transform = AddComponent<Transform>();
		}

		public bool activeInHierarchy
		{
			get { return mActiveSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.mGameObject = this;
			mComponents.Add(c);
			World.Register(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (var c in mComponents)
				if (c is T t && !c.mDestroyed) return t;
			return null;
		}

		public void SetActive(bool value) { mActiveSelf = value; }

		public static GameObject Find(string name) { return World.Find(name); }
	}
}

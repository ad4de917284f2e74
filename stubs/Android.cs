// Stand-in for the engine's Android bridge (AndroidJavaClass, AndroidJavaObject) and for the two
// Java classes the scripts name: the engine's UnityPlayer activity holder and the game's native
// plug-in, which shows ads, the leaderboard, in-app purchases and the rating prompt. Nothing of
// those services is rebuilt: each request is printed, a video ad is answered as watched, and a
// purchase is answered unpaid unless a test's own call sets PurchasesPaid.
using System;
using System.Collections.Generic;
using System.Reflection;
using EngineHost;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className) { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		static readonly Dictionary<string, Type> mClasses = new Dictionary<string, Type>
		{
			{ "com.unity3d.player.UnityPlayer", typeof(AndroidStandIn.UnityPlayer) },
			{ "com.welnetra.unityandroid.Interactor", typeof(AndroidStandIn.Interactor) },
		};

		readonly Type mClass;

		public AndroidJavaClass(string className) : base(className) { mClass = mClasses[className]; }

		public void CallStatic(string methodName, params object[] args)
		{
			mClass.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static).Invoke(null, args);
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			return (FieldType)mClass.GetField(fieldName, BindingFlags.Public | BindingFlags.Static).GetValue(null);
		}
	}
}

namespace AndroidStandIn
{
	using UnityEngine;

	public static class UnityPlayer
	{
		public static readonly AndroidJavaObject currentActivity = new AndroidJavaObject("android.app.Activity");

		/// <summary>Calls the method on the named object's scripts.</summary>
		public static void UnitySendMessage(string objectName, string methodName, string message)
		{
			GameObject go = GameObject.Find(objectName);
			if (go != null) World.Send(go, methodName, message);
		}
	}

	public static class Interactor
	{
		const int VideoAd = 4, InAppPurchase = 12;

		/// <summary>Purchases are unpaid; only a test sets this.</summary>
		public static bool PurchasesPaid;

		public static void Send(AndroidJavaObject activity, int request, string id, string value)
		{
			Console.WriteLine("native: " + request + " " + id + " " + value);
			if (request == VideoAd)
				UnityPlayer.UnitySendMessage("UnityInteractor", "CallBackReceiver", "VideoAd,0,TRUE");
			else if (request == InAppPurchase)
				UnityPlayer.UnitySendMessage("UnityInteractor", "CallBackReceiver", "InApp," + id + "," + (PurchasesPaid ? "TRUE" : "FALSE"));
		}
	}
}

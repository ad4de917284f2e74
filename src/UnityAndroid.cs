/*
 * Forwards a request type, an id and a value to a static Send method of a Java-side interactor
 * class, passing the current Android activity first.
 */
using UnityEngine;

public class UnityAndroid {



	public static AndroidJavaClass interactor = new AndroidJavaClass("com.welnetra.unityandroid.Interactor");
	public static AndroidJavaClass unityPlayer= new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	public static AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

	public static void Send(int iReqType, string strId, string strVal){

		interactor.CallStatic("Send", activity, iReqType, strId, strVal);
	}

}

/*
 * Keeps one live instance of a screen prefab from a list, and a static entry point replaces the
 * current screen with the prefab that has a given name.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIHandler : MonoBehaviour {

	public List<GameObject> _lsUIList = new List<GameObject>();
	static UIHandler mUIHandler;

	GameObject mgoCurrentScreen = null;

	void Awake(){
		mUIHandler = this;

		if (mgoCurrentScreen != null) {
			Destroy (mgoCurrentScreen);
		}

		// The first prefab in the list is the startup screen, so an empty list throws here.
		mgoCurrentScreen = Instantiate (_lsUIList [0]);		
	}

	public static void ShowScreen(string str){		
		mUIHandler.DisplayScreen (str);
	}

	void DisplayScreen(string str){
		for (int i = 0; i < _lsUIList.Count; i++) {
			if (_lsUIList [i].gameObject.name == str) {
                
                //Clear Earlier screen
                if (mgoCurrentScreen != null) {
                    Destroy(mgoCurrentScreen);
                }
                mgoCurrentScreen = Instantiate(_lsUIList[i]);
			}
		}

	}

	
}

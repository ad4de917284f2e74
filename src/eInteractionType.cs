/*
 * Request codes passed to UnityInteractor.Send, covering ads, scores, achievements, sharing,
 * purchases, quitting and analytics.
 */
using UnityEngine;

	public enum eInteractionType {	
		
		eSHOW_BANNER_TOP_AD = 0,
		eSHOW_BANNER_BOTTOM_AD,
		eHIDE_BANNER_AD,
		eSHOW_FULL_SCREEN_AD,
		eSHOW_VIDEO_AD,
		eSUBMIT_SCORE,
		eSUBMIT_ACHIEVEMENT,
		eSHOW_SCORE,
		eSHOW_ACHIEVEMENT,
		eMORE_GAMES,
		eSHOW_RATE_POPUP,
		eSHARE_SOCIAL,
		eIN_APP_PURCHASE,
		eIN_APP_RESTORE,
		eAPP_QUIT,
		eGOOGLE_ANALYTICS
	}

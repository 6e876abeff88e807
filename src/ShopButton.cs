/*
 * Hides the shop, then plays a reward ad if one is loaded, or else shows the no-ad message.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ShopButton : MonoBehaviour {
	public void FreeHints() {
		GameObject.Find("Shop").gameObject.SetActive(false);

		if (AdManager.instance.rewardBasedVideo.IsLoaded())
		{
			AdManager.instance.ShowRewardAd();
		}
		else
		{
			MenuManager.instance.ShowInfoDialog(Constant.NO_AD_MESSAGE);
		}
	}
}

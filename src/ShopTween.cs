/*
 * Scales the panel up from zero on each enable and tints the free-hints image cyan only while a
 * rewarded video is loaded.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ShopTween : MonoBehaviour
{
    public Transform freeHints;
    void OnEnable(){
        transform.localScale = new Vector3(0,0,0);
        transform.DOScale(1,0.5f)
        .SetEase(Ease.InOutExpo);
        if(AdManager.instance.rewardBasedVideo.IsLoaded()){
            freeHints.GetComponent<Image>().color = new Color32(0,255,255,255);
        }else{
            freeHints.GetComponent<Image>().color = new Color32(255,255,255,255);
        }
    }
}

/*
 * Runs the win panel's entrance each time it is enabled: it picks a random win message, starts an
 * endless glow rotation and star pulse, bounces the text panel in and plays the particle effect.
 * It also decrements the shared ad counter and requests an interstitial once the counter reaches
 * zero. OnDisable kills both looping sequences.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class WinPanelTween : MonoBehaviour
{
    public GameObject effect;
    public GameObject glowObj;
    // The star and glow loops never end, so they are killed when the panel hides.
    Sequence starSeq, glowSeq;

    void OnEnable()
    {
        int rand = Random.Range(0,Constant.WIN_MESSAGE.Length) ;
        transform.Find("Body/TextPanel/Text").gameObject.GetComponent<Text>().text= Constant.WIN_MESSAGE[rand];

        glow(glowObj);
        Transform starTransform = transform.Find("Body/TopPanel/Star2");
        Transform textPanelTransform = transform.Find("Body/TextPanel");
        // Text panel starts at zero x and y scale with z kept at 1, so the OutBounce tween below
        // grows it from nothing.
        textPanelTransform.localScale = new Vector3(0,0,1);
        effect.GetComponent<ParticleSystem>().Play();

        Sequence seq = starSeq = DOTween.Sequence();
        seq.Append(starTransform.DOScale(1.3f, 1).SetEase(Ease.Linear));
        // Yoyo with -1 loops pulses the star between its starting scale and 1.3 forever, taking
        // one second each way.
        seq.Play().SetLoops(-1, LoopType.Yoyo);
        textPanelTransform.DOScale(1.0f, 0.5f).SetEase(Ease.OutBounce);

        Debug.Log("Ad counter: "+MyGameManager.instance.adCounter);
        MyGameManager.instance.adCounter--;
        // The counter drops by one per win, and at zero or below the interstitial is requested
        // after a one-second delay.
        if(MyGameManager.instance.adCounter<=0)
        {
            Debug.Log("Trying to show interstitial ad");
            StartCoroutine(AdManager.instance.ProcessInterstitial(1.0f));
        }

    }
    void OnDisable()
    {
        starSeq.Kill();
        glowSeq.Kill();
    }
    IEnumerator showAd(){
        yield return new WaitForSeconds(1);
        if (AdManager.instance.interstitial.IsLoaded())
        {
            AdManager.instance.ShowInterstitial();
            AdManager.instance.ReloadInterstitial();
            MyGameManager.instance.adCounter = Constant.AD_AFTER_NUMBER_OF_GAME;
        }
    }
    void glow(GameObject img){
        Sequence seq = glowSeq = DOTween.Sequence();
        seq.Append(img.transform.DORotate(new Vector3(0,0,1),0.27f,RotateMode.Fast).SetEase(Ease.Linear));
        seq.SetEase(Ease.Linear);
        // Incremental looping applies the rotation change again on every 0.27 s pass, so the glow
        // keeps turning instead of snapping back.
        seq.SetLoops(-1,LoopType.Incremental);
        seq.Play();
        seq.OnComplete(()=>seq.Kill());
    }

}

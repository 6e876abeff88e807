using UnityEngine;
using DG.Tweening;

/// <summary>
/// Pulse drawn behind an active node, in the active theme's animation colour.
/// </summary>
public class NodeAnimation : MonoBehaviour {

    /// <summary>
    /// loops -1 pulses forever; 1 plays the pulse once.
    /// </summary>
    public void StartAnim(int loops)
    {
        GetComponent<SpriteRenderer>().color = MyGameManager.instance.activeTheme.AnimColor;
        transform.DOScale(1.5f, 0.5f).SetEase(Ease.Linear).SetLoops(loops, LoopType.Yoyo);
    }
}

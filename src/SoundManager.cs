using UnityEngine;

/// <summary>
/// Plays the music and the sound effects while the "sound" setting is on. It sits on the managers'
/// object, so it lives across scenes.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;
    public enum Sound { Background, ButtonPressed, Touch, Complete, Undo };

    /// <summary>
    /// One source a Sound, in the enum's order, each holding its clip.
    /// </summary>
    public AudioSource[] sources;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        if (isSoundOn()) {
            PlaySound(Sound.Background);
        }
    }

    public bool isSoundOn()
    {
        // A missing key reads as 0, so sound stays off until the player turns it on.
        return PlayerPrefs.GetInt("sound") == 1;
    }

    public void PlaySound(Sound sound)
    {
        if (!isSoundOn()) {
            return;
        }
        // The music loops; every other sound plays once.
        sources[(int)sound].loop = (sound == Sound.Background);
        sources[(int)sound].Play();
    }

    public void Stop()
    {
        sources[(int)Sound.Background].Stop();
    }
}

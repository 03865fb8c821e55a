using UnityEngine;

/// <summary>
/// Plays the game's sound effects on one source and keeps the music on another; each is muted
/// as UserPrefs says, and no effect plays while sound is off.
/// </summary>
public class SoundManager : SingletonForScripts<SoundManager>
{
    /// <summary>
    /// One clip per GameManager.SoundState, in the enum's order.
    /// </summary>
    public AudioClip[] clips;

    public AudioSource effectSource;

    public AudioSource musicSource;

    /// <summary>
    /// Kept across scenes like the other managers; when Instance creates it on a bare object, it
    /// makes its own sources. Effects follow UserPrefs.isSound when played.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
        if (!effectSource)
            effectSource = gameObject.AddComponent<AudioSource>();
        if (!musicSource)
            musicSource = gameObject.AddComponent<AudioSource>();
        musicSource.mute = !UserPrefs.isMusic;
    }

    public void PlaySound(GameManager.SoundState state)
    {
        int i = (int)state;
        if (UserPrefs.isSound && clips != null && i < clips.Length)
            effectSource.PlayOneShot(clips[i]);
    }

    public void UnMuteSound()
    {
        effectSource.mute = false;
    }

    public void UnMuteMusic()
    {
        musicSource.mute = false;
    }

    /// <summary>
    /// Silences the music so the level end effect is heard alone.
    /// </summary>
    public void muteMusicExceptEffectSource()
    {
        musicSource.mute = true;
    }
}

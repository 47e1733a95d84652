using UnityEngine;
/// <summary>
/// Plays the looping background music on one AudioSource and the one-shot sounds on another.
/// </summary>
public class MusicManager
{
    private static MusicManager instance;
    //背景音乐
    private AudioSource BgSource;
    //音效
    private AudioSource ShotSource;

    public static MusicManager Instance()
    {
        if (instance == null) instance = new MusicManager();
        return instance;
    }

    private MusicManager()
    {
        GameObject Go = new GameObject("MusicManager");
        Object.DontDestroyOnLoad(Go);
        BgSource = Go.AddComponent<AudioSource>();
        BgSource.loop = true;
        ShotSource = Go.AddComponent<AudioSource>();
    }
    /// <summary>
    /// Loops Music/Name; a clip that already plays goes on.
    /// </summary>
    public void PlayBgMusic(string Name)
    {
        if (BgSource.isPlaying && BgSource.clip.name == Name)
        {
            return;
        }
        BgSource.clip = Resources.Load<AudioClip>("Music/" + Name);
        BgSource.Play();
    }
    /// <summary>
    /// Plays Music/Name once.
    /// </summary>
    public void PlayShotMusic(string Name)
    {
        ShotSource.clip = Resources.Load<AudioClip>("Music/" + Name);
        ShotSource.Play();
    }
    /// <summary>
    /// Switches the background music on or off.
    /// </summary>
    public void MusicState(bool IsOn)
    {
        BgSource.mute = !IsOn;
    }
    /// <summary>
    /// Switches the one-shot sounds on or off.
    /// </summary>
    public void SoundState(bool IsOn)
    {
        ShotSource.mute = !IsOn;
    }
}

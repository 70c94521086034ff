using UnityEngine;

/// <summary>
/// Plays the scene's sound effects by clip name through the AudioSource beside it.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    public AudioClip[] clips;

    void Awake()
    {
        instance = this;
    }

    public static void Play(string clipName)
    {
        foreach (AudioClip clip in instance.clips)
        {
            if (clip.name == clipName)
            {
                instance.GetComponent<AudioSource>().PlayOneShot(clip);
                return;
            }
        }
        Debug.LogWarning("No sound named " + clipName);
    }
}

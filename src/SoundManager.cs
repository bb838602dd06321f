/*
 * One sound player survives scene loads; each play method fires a one-shot clip through the
 * object's AudioSource, so sounds can overlap. Later duplicates destroy themselves before reading
 * the AudioSource.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds through its AudioSource; kept across scenes.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    public AudioClip dressUpButtonClick;
    public AudioClip makeUpButtonClick;
    public AudioClip actionCompleted1;
    public List<AudioClip> phrases;

    AudioSource audioSource;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }
        audioSource = GetComponent<AudioSource>();
    }

    public void Play_DressUpButtonClick()
    {
        audioSource.PlayOneShot(dressUpButtonClick);
    }

    public void Play_MakeUpButtonClick()
    {
        audioSource.PlayOneShot(makeUpButtonClick);
    }

    public void Play_ActionCompleted1Sound()
    {
        audioSource.PlayOneShot(actionCompleted1);
    }

    public void Play_RandomPhrase()
    {
        // The integer Random.Range leaves out its upper bound, so with three phrases the index is
        // 0, 1 or 2.
        audioSource.PlayOneShot(phrases[Random.Range(0, phrases.Count)]);
    }
}

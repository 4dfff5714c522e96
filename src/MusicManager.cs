using UnityEngine;

/// <summary>
/// Player background music
/// </summary>
public class MusicManager : MonoBehaviour
{
    // Music play list
    public AudioClip[] musicArray;

    // Audio player component
    private AudioSource _audioSource;

    // Initialize and play music
    private void Start()
    {
        _audioSource = GetComponent<AudioSource>();
        // One random clip is picked once per scene load. An empty musicArray makes the index
        // lookup throw.
        PlayMusic();
    }

    // Random Playing
    private void PlayMusic()
    {
        // Set random sound  clip
        _audioSource.clip = musicArray[Random.Range(0, musicArray.Length)];

        // Play music
        _audioSource.Play();
    }
}

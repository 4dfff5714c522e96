using UnityEngine;

/// <summary>
/// Items game object which the player can collect
/// </summary>
public class PickableItem : MonoBehaviour
{
    [SerializeField]
    private AudioClip[] _audioClips;

    // Generator script component
    private Generator _generator;

    // ScoreManager script component
    private ScoreManager _scoreManager;

    private AudioSource _audioSource;

    // Item points added
    [SerializeField]
    private int _points = 1;

    // Initialize script components and variables
    private void Start()
    {
        _generator = FindObjectOfType<Generator>();
        _scoreManager = FindObjectOfType<ScoreManager>();
        // The sound plays on the rat's AudioSource, not on this item, so all items share it and a
        // new pickup replaces a clip still playing.
        _audioSource = FindObjectOfType<RatAnimatorController>().GetComponent<AudioSource>();
    }

    // Item rotation on every fixed frame
    private void FixedUpdate()
    {
        // This turns 3 degrees per fixed step, so the spin rate follows the physics timestep and
        // not the frame rate.
        transform.Rotate(Vector3.up, 3);
    }

    // Check trigger function
    private void OnTriggerEnter(Collider other)
    {
        // If this object is specific
        if (other.gameObject.tag == "Player")
        {
            // Play sound
            _audioSource.clip = _audioClips[Random.Range(0, _audioClips.Length)];

            _audioSource.Play();

            // Create a new food
            _generator.ActivateFood();

            // Add points
            _scoreManager.AddFood(_points);

            Debug.Log(_audioSource.gameObject.name + "------------------------------------------------------------");
        }
    }
}

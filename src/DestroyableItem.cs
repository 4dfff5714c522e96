/*
 * When this object touches anything tagged Ground, it plays a random clip from its list through
 * the AudioSource on the RatAnimatorController object, adds its points to the ScoreManager and
 * then deactivates itself.
 */
using UnityEngine;

public class DestroyableItem : MonoBehaviour
{
	[SerializeField] AudioClip[] _audioClips;
	[SerializeField] int _points = 1;
	Generator _generator;
	ScoreManager _scoreManager;
	AudioSource _audioSource;

	void Start()
	{
		_generator = FindObjectOfType<Generator> ();
		_scoreManager = FindObjectOfType<ScoreManager> ();
		_audioSource = FindObjectOfType<RatAnimatorController> ().GetComponent<AudioSource> ();
	}

	void OnCollisionEnter(Collision other)
	{
		if (other.collider.tag == "Ground") {
			// The integer form of Random.Range excludes the upper bound, so the index runs from 0
			// to Length-1.
			_audioSource.clip = _audioClips [Random.Range (0, _audioClips.Length)];
			_audioSource.Play ();
			_scoreManager.AddItem (_points);
			Debug.Log (_audioSource.gameObject.name + "------------------------------------------------------------");
			gameObject.SetActive (false);
		}
	}
}

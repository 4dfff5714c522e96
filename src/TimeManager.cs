using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Time counter on UI
/// </summary>
public class TimeManager : MonoBehaviour
{
    // UI Text component
    public Text textTimer;

    // Script component
    private WinLoseManager _winLoseManager;
    private AudioSource _audioSource;


    // Countdown value 
    [SerializeField]
    private int _currCountdownValue = 10;

    // Start countdown
    private void Start()
    {
        // Initialize script components
        _winLoseManager = FindObjectOfType<WinLoseManager>();
        _audioSource = GetComponent<AudioSource>();

        // Start count function
        StartCoroutine(StartCountdown());
    }

    // Start count function
    public IEnumerator StartCountdown()
    {
        // About every second
        while (_currCountdownValue > 0)
        {
            // WaitForSeconds uses scaled time, so the countdown stops while paused. After a win,
            // FinishGame sets timeScale to 0, so Lose is never reached.
            yield return new WaitForSeconds(1);

            // Visualize timer on Screen
            _currCountdownValue--;
            // The text is first written after one second. With the default of 10 it shows 9, 8 and
            // so on down to 0, and the tick sound plays from 9 to 1.
            textTimer.text =  "Time Left: " + _currCountdownValue;

            // Check on count end
            CheckTimer();
        }
    }

    // Timer checker
    private void CheckTimer()
    {
        // On last 10 seconds
        if (_currCountdownValue <= 10 && _currCountdownValue > 0)
        {
            // Visual effect
            textTimer.color = Color.red;
            iTweenExtensions.PunchScale(textTimer.gameObject, new Vector3(0.3f, 0.3f, 0.3f), 0.3f, 0f);

            // Count sound
            _audioSource.Play();
        }

        // On countdown's zero
        if (_currCountdownValue <= 0)
        {
            // Get Lose
            _winLoseManager.Lose();
        }
    }
}

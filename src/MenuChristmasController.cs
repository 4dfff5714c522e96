using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Christmas level behave
/// </summary>
public class MenuChristmasController : MonoBehaviour
{
    // Animatable text component
    public Text textChristmas;

    // Additional Gifts
    public GameObject presents;

    // Button is lock on not
    public GameObject buttonChristmas;

    // Christmas status init
    private int _christmasStatus;

    // Initialize behavers
    private void Start()
    {
        // Get Christmas satus  
        _christmasStatus = PlayerPrefs.GetInt("ChristmasStatus", 0);

        // Initialize behaivers
        RebuildLevel(_christmasStatus);
        RewriteText(_christmasStatus);
        StartAnimation();
    }

    // Rebuild Christmas level if finished
    private void RebuildLevel(int christmasStatus)
    {
        // ChristmasStatus becomes 1 only through a win in the scene named LevelBonus. Any other
        // value keeps the default layout.
        if (christmasStatus == 1)
        {
            // Present level activation
            presents.SetActive(true);
        }
    }

    // Rewrite Christmas Text
    private void RewriteText(int christmasStatus)
    {
        if (christmasStatus == 1)
        {
            // New Text
            textChristmas.text = "Presents Saved! \n Happy Hollidays!";
        }
    }

    // Initialize animations
    private void StartAnimation()
    {
        // Start text animation
        StartCoroutine(AnimationText());

        // Start button animation
        StartCoroutine(AnimationButton());
    }

    // Animate text
    private IEnumerator AnimationText()
    {
        // Do shake animation
        iTween.ShakeRotation(textChristmas.gameObject, new Vector3(30, 30, 0), 2f);

        // Repeat animation
        yield return new WaitForSeconds(4f);
        // The wait of 4 seconds follows a 2-second shake, so each shake ends and rests 2 seconds
        // before the next. The loop runs until this object is destroyed.
        StartCoroutine(AnimationText());
    }

    // Animate button
    private IEnumerator AnimationButton()
    {
        // Do punch animation
        iTweenExtensions.PunchScale(buttonChristmas, new Vector3(0.3f, 0.3f, 0.0f), 1.0f, 0f);

        // Repeat animation
        yield return new WaitForSeconds(1f);
        // This restarts every second to match the 1-second punch, so the button pulses without a
        // gap.
        StartCoroutine(AnimationButton());
    }
}

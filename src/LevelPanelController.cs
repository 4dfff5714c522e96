using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Interactive buttons in level selection menu
/// </summary>
public class LevelPanelController : MonoBehaviour
{
    // Level buttons 
    [SerializeField]
    private Button[] _levelButtons;

    // Level lockers
    public Sprite spriteLock;

    // Level opened in last game
    private int levelUnlocked;

    /// <summary>
    /// OnEnable runs before Start and reads the same key. Buttons from index levelUnlocked onward
    /// are locked, so with the default of 1 only the first stays open.
    /// </summary>
    private void Start()
    {
        // Check levels in current game
        levelUnlocked = PlayerPrefs.GetInt("LevelUnlocked", 1);
    }

    // Check script on every activation
    private void OnEnable()
    {
        // Check levels every time 
        levelUnlocked = PlayerPrefs.GetInt("LevelUnlocked", 1);

        // Initialize locked buttons
        InitializeButtons();
    }

    // Initialize locked buttons
    private void InitializeButtons()
    {
        // for each locked level
        for (int i = levelUnlocked; i < _levelButtons.Length; i++)
        {
            // lock sprite
            _levelButtons[i].gameObject.GetComponent<Image>().sprite = spriteLock;

            // make level unclickable
            _levelButtons[i].interactable = false;
        }
    }
}

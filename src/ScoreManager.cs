using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Score handler in the game
/// </summary>
public class ScoreManager : MonoBehaviour
{
    // Visible scores
    public Text textFood;
    public Text textItems;

    // Endgame goals
    public int scoreFoodGoal;
    /// <summary>
    /// A goal of 0 or less turns that objective off. LevelInitialize skips its counter and items,
    /// and CheckConditions treats it as met because the score starts at 0.
    /// </summary>
    public int scoreItemsGoal;

    // Initial scores
    private int _scoreFood;
    /// <summary>
    /// Both scores start at 0 and only grow by the points passed in. AddFood(0) and AddItem(0) just
    /// refresh the text.
    /// </summary>
    private int _scoreItems;

    // Script component for WinLose behave
    private WinLoseManager _winLoseManager;

    // Script component for Level behave
    private Generator _generator;

    private void Start()
    {
        // Initialize compnents
        _winLoseManager = FindObjectOfType<WinLoseManager>();
        // Both lookups must finish before LevelInitialize, which calls the Generator and, through
        // AddFood and AddItem, may reach WinLoseManager. With a food goal of 5 and no item goal,
        // the win fires on the fifth food eaten.
        _generator = FindObjectOfType<Generator>();

        // Initialize All structure components in Level
        LevelInitialize();
    }

    // Add Food function
    public void AddFood(int points)
    {
        // Get Food Score
        _scoreFood += points;

        // Visualize score string
        textFood.text = "-" + _scoreFood + "/" + scoreFoodGoal + " eaten!";

        // Animate sore
        iTweenExtensions.PunchScale(textFood.gameObject, new Vector3(0.3f, 0.3f, 0.3f), 0.3f, 0f);

        // Check end game condition
        CheckConditions();
    }

    // Add Item function
    public void AddItem(int points)
    {
        // Get Food Score
        _scoreItems += points;

        // Visualize score string
        textItems.text = "-" + _scoreItems + "/" + scoreItemsGoal + " destroyed!";

        // Animate sore
        iTweenExtensions.PunchScale(textItems.gameObject, new Vector3(0.3f, 0.3f, 0.3f), 0.3f, 0f);

        // Check end game condition
        CheckConditions();
    }

    // Initialize All structure components in Level
    private void LevelInitialize()
    {
        // Check is there goals for eating or not
        if (scoreFoodGoal > 0)
        {
            // Generate first food for eating
            _generator.ActivateFood();

            // Visible game object visible
            textFood.gameObject.SetActive(true);

            // Animate scores (set zero points)
            AddFood(0);
        }

        // Check is there any items for destroying or not
        if (scoreItemsGoal > 0)
        {
            // Generate first items for destroying
            _generator.ActivateItems(scoreItemsGoal);

            // Visible game object visible
            textItems.gameObject.SetActive(true);

            // Animate scores (set zero points)
            AddItem(0);
        }
    }

    // Check end game conditions
    private void CheckConditions()
    {
        // Check if rat ate all food and destroyed all items or not
        if (_scoreFood >= scoreFoodGoal && _scoreItems >= scoreItemsGoal)
        {
            // If yes - get a win
            _winLoseManager.Win();
        }
    }
}

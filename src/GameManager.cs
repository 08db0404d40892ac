using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Holds the scene's shared references, spawns the bubble waiting to be fired and keeps the local
/// best score under the "maxScore" PlayerPrefs key.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    /// <summary>
    /// Flag order: 0 = tr, 1 = en, 2 = de, 3 = fr.
    /// </summary>
    public Image langIcon;
    public Sprite[] langIcons;
    public TextMeshProUGUI languageText;

    public Transform bubbleMaker;
    public Transform bubbles;
    public PhysicsMaterial2D kayma;
    public GameObject bubble;

    public Transform rootPanel;

    public int maxScore;
    public TextMeshProUGUI highScoreText;

    private void Awake()
    {
        instance = this;
        maxScore = PlayerPrefs.GetInt("maxScore");
    }

    void Start()
    {
        highScoreText.text = maxScore.ToString();
    }

    /// <summary>
    /// Shows the active language's name beside the flag.
    /// </summary>
    public void ChangeLangETC()
    {
        languageText.text = LocalizationManager.instance.GetLocalizedText("language");
    }

    /// <summary>
    /// The new bubble is the last child of bubbleMaker, waiting to be fired.
    /// </summary>
    public void SpawnBubble()
    {
        Instantiate(bubble, bubbleMaker);
    }

    public void SlidePanel(Transform panel)
    {
        panel.gameObject.SetActive(true);
    }

    public IEnumerator LateMaxScore()
    {
        yield return null;
        PlayerPrefs.SetInt("maxScore", maxScore);
    }
}

/*
 * Keeps the Text component on this object showing the current score by subscribing to the score's
 * change event while enabled and unsubscribing when disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
    Text scoreText;

    void Awake()
    {
        scoreText = transform.GetComponent<Text>();

    }

    void HandleScore(int score)
    {
        scoreText.text = score.ToString();
    }

    void OnEnable()
    {
        GameControler.Instance.data.score.OnPropertyChanged += HandleScore;
    }
    void OnDisable()
    {
        GameControler.Instance.data.score.OnPropertyChanged -= HandleScore;
    }
}

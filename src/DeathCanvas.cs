/*
 * Game-over screen that, once in Start, records a new best score, adds ten coins per point and
 * shows the score, best score and reward. Its buttons load a scene and notify the Android host.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeathCanvas : MonoBehaviour
{
    public Text scoreText;
    public Text maxScoreText;
    public Text coinText;
    void Start()
    {
        int score = GameControler.Instance.data.score.value;
        int maxScore = GameControler.Instance.data.maxScore.value;
        int coin = GameControler.Instance.data.coin.value;
        // With score 7 and best 5, the best becomes 7 and coins rise by 70; the reward is added
        // again each time this canvas is created.
        maxScore = score > maxScore ? score : maxScore;
        GameControler.Instance.data.maxScore.value = maxScore;
        GameControler.Instance.data.coin.value += (score * 10);
        scoreText.text =  string.Format("得分：{0}", score);
        maxScoreText.text = string.Format("最高得分：{0}", maxScore);
        coinText.text = string.Format("奖励：{0}", score*10);
    }

    public void LoadGame()
    {
        SceneControl.LoadGame();
        CallAndroid.GetInstance.CallingAndroid("LoadGame");
    }

    public void LoadStart()
    {
        SceneControl.LoadStart();
        CallAndroid.GetInstance.CallingAndroid("LoadStart");
    }



}

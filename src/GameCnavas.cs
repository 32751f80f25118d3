using UnityEngine;
using UnityEngine.UI;
public class GameCnavas : MonoBehaviour
{
    public GameObject deathCanvas;
    [SerializeField]
    private GameObject animObj;
    private bool isAnim = false;
    private bool isGaming = true;

    void Start()
    {
        // Resets health to 100 and score to 0 for each game. Enemies and the spawner count down
        // from this health.
        GameControler.Instance.data.blood.value = 100;
        GameControler.Instance.data.score.value  = 0;
    }

    public void changeAnim()
    {
        isAnim = !isAnim;
        if (isAnim)
        {
            animObj.SetActive(true);
        }
        else
        {
            animObj.SetActive(false);
        }
    }

    public void LoadStart()
    {
        SceneControl.LoadStart();
    }

    void BloodHandler(int blood)
    {
        // isGaming keeps this to a single results screen, even if health keeps dropping after it
        // reaches zero.
        if(blood<=0&&isGaming)
        {
            Instantiate(deathCanvas);
            isGaming = false;
        }
    }

    void OnEnable()
    {
        GameControler.Instance.data.blood.OnPropertyChanged += BloodHandler;
    }
    void OnDisable()
    {
        GameControler.Instance.data.blood.OnPropertyChanged -= BloodHandler;
    }
    

}

/*
 * In-game UI that resets health to 100 and score to 0 on Start. It turns button presses into the
 * shared attack flag and weapon number, toggles an animation object, and spawns the death canvas
 * once when health drops to zero or below.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameCnavas : MonoBehaviour
{
    public GameObject deathCanvas;
    [SerializeField]
    private GameObject animObj;
    private bool isAnim = false;
    /// <summary>
    /// Ensures the death canvas appears only once, since monsters keep lowering health after it
    /// reaches zero.
    /// </summary>
    private bool isGaming = true;

    void Start()
    {
        GameControler.Instance.data.blood.value = 100;
        GameControler.Instance.data.score.value  = 0;
    }

    public void changeAnim()
    {
        // Each call flips visibility, so calls alternate between showing and hiding.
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

    public void Fire()
    {
        // One shot a tap: Attack fires on true alone.
        GameControler.Instance.data.isAttack.value = true;
        GameControler.Instance.data.isAttack.value = false;
    }

    public void ChangeWeapon(int weapon)
    {
        // 1 the gun, 2 the double gun, 3 the sniper; the last two only once the store has sold them.
        if ((weapon == 2 && GameControler.Instance.data.doubleGun.value == 0) || (weapon == 3 && GameControler.Instance.data.sniper.value == 0))
        {
            // A locked weapon leaves the current weapon unchanged.
            return;
        }
        GameControler.Instance.data.attackWeapon.value = weapon;
    }

    void BloodHandler(int blood)
    {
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

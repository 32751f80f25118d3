/*
 * Shop screen that spends coins from the shared game data on three weapons. The single gun can
 * only be upgraded, while the double gun and the sniper must be bought first, after which the same
 * button upgrades them at a higher price. Each button reports its name to the Android side, checks
 * the balance, changes the data and may show a popup tip. Start fills every label once, and the
 * handlers added in OnEnable keep the coin and level labels current afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreCanvas
    : MonoBehaviour
{
    public Text coinText;
    public GameObject tipCanvas;
    public Text buyLable1, buyLable2, buyLable3;
    public Text gradeLable1, gradeLable2, gradeLable3;
    public void getCoin()
    {
        // Adds a flat 500 coins on each call and spends nothing.
        GameControler.Instance.data.coin.value += 500;
        Singleton<CallAndroid>.GetInstance.CallingAndroid("getCoin");
    }
    public void updateOneGun()
    {
        // The event is reported before the balance check, so it is sent even when the purchase is
        // refused.
        Singleton<CallAndroid>.GetInstance.CallingAndroid("updateOneGun");
        if (100 <= GameControler.Instance.data.coin.value)
        {
            GameControler.Instance.data.coin.value -= 100;
            GameControler.Instance.data.gunDamage.value++;
        }
        else
        {
           ShowTips("金币不足!");
        }
    }
    public void updateTwoGun()
    {
        Singleton<CallAndroid>.GetInstance.CallingAndroid("updateTwoGun");
        // doubleGun works as a flag: zero means not owned, and any other value means owned.
        // Example: with 250 coins and no double gun, a press costs 100, leaves 150 and sets the
        // flag. The next press needs 200, so it shows the not-enough-coins tip.
        if (GameControler.Instance.data.doubleGun.value != 0)
        {
            if (200 <= GameControler.Instance.data.coin.value)
            {
                GameControler.Instance.data.coin.value -= 200;
                GameControler.Instance.data.doubleGunDamage.value++;
            }
            else
            {
                ShowTips("金币不足!");
            }
        }
        else
        {
            if (100 <= GameControler.Instance.data.coin.value)
            {
                GameControler.Instance.data.coin.value -= 100;
                GameControler.Instance.data.doubleGun.value = 1;
                // Only the buy label is changed here; the coin and level labels depend on the
                // change handlers added in OnEnable.
                buyLable2.text = "升级 200";
                ShowTips("恭喜获得双枪！");
            }
            else
            {
                ShowTips("金币不足！");
            }
        }

    }
    public void updateSniperGun()
    {
        Singleton<CallAndroid>.GetInstance.CallingAndroid("updateSniperGun");
        // Same flow as the double gun, with 300 to buy and 400 per upgrade.
        if (GameControler.Instance.data.sniper.value != 0)
        {
            if (400 <= GameControler.Instance.data.coin.value)
            {

                GameControler.Instance.data.coin.value -= 400;
                GameControler.Instance.data.sniperDamage.value++;
            }
            else
            {
                ShowTips("金币不足!");
            }
        }
        else
        {
            if (300 <= GameControler.Instance.data.coin.value)
            {
                GameControler.Instance.data.sniper.value = 1;
                GameControler.Instance.data.coin.value -= 300;
                ShowTips("恭喜获得狙击枪！");
                buyLable3.text = "升级 400";
            }
            else
            {
                ShowTips("金币不足！");
            }
        }
    }

    void Start()
    {

        // The initial text is set here because nothing else writes these labels until a value
        // changes.
        coinText.text = string.Format("金币:{0}", GameControler.Instance.data.coin.value);

        buyLable1.text = "升级";
        if (GameControler.Instance.data.doubleGun.value != 0)
        {
            buyLable2.text = "升级200";
        }
        else {
            buyLable2.text = "购买 100";
        }
        if (GameControler.Instance.data.sniper.value != 0)
        {
            buyLable3.text = "升级400";
        }
        else {
            buyLable3.text = "购买 300";
        }

        gradeLable1.text = GameControler.Instance.data.gunDamage.value.ToString();
        gradeLable2.text = GameControler.Instance.data.doubleGunDamage.value.ToString();
        gradeLable3.text = GameControler.Instance.data.sniperDamage.value.ToString();
    }

    public void LoadStart()
    {
        SceneControl.LoadStart();
        Singleton<CallAndroid>.GetInstance.CallingAndroid("LoadStart");
    }

    void OnEnable()
    {
        // Each handler added here is removed in OnDisable, pair for pair, so data changes do not
        // write to a disabled canvas.
        GameControler.Instance.data.coin.OnPropertyChanged += UpdateCoin;
        GameControler.Instance.data.gunDamage.OnPropertyChanged += updateGunDamage;
        GameControler.Instance.data.doubleGunDamage.OnPropertyChanged += updateDoubleGunDamage;
        GameControler.Instance.data.sniperDamage.OnPropertyChanged += updateSniperGunDamage;
    }
    void OnDisable()
    {
        GameControler.Instance.data.coin.OnPropertyChanged -= UpdateCoin;
        GameControler.Instance.data.gunDamage.OnPropertyChanged -= updateGunDamage;
        GameControler.Instance.data.doubleGunDamage.OnPropertyChanged -= updateDoubleGunDamage;
        GameControler.Instance.data.sniperDamage.OnPropertyChanged -= updateSniperGunDamage;
    }
    void UpdateCoin(int coin)
    {
        coinText.text = string.Format("金币:{0}", coin);

    }
    void updateGunDamage(int value)
    {
        gradeLable1.text = value.ToString();
    }
    void updateDoubleGunDamage(int value)
    {
        gradeLable2.text = value.ToString();
    }
    void updateSniperGunDamage(int value)
    {
        gradeLable3.text = value.ToString();
    }
    void ShowTips(string str)
    {
        // Each call creates a new copy of the tipCanvas prefab. A copy stays until its
        // TipCanvas.Quit destroys it, so repeated failed purchases stack popups.
        var go = GameObject.Instantiate(tipCanvas);
        var canvas = go.GetComponent<TipCanvas>();
        canvas.SetTip(str);
    }
}

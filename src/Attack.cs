/*
 * Fires the selected weapon whenever the shared attack flag turns true. It plays that weapon's
 * clip, casts a ray from the main camera along its forward direction up to that weapon's range,
 * and damages the first object hit if it is tagged as a monster or a boss. The current weapon
 * number is cached from the shared weapon property, and both subscriptions exist only while the
 * component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
[RequireComponent(typeof(AudioSource))]
public class Attack : MonoBehaviour
{
    /// <summary>
    /// Starts at 0 until the first weapon change arrives and indexes all three serialized arrays,
    /// so each array needs an element for every weapon number used, 0 included.
    /// </summary>
    private int attackWeapon;

    private AudioSource mAudioSource;
    [SerializeField]
    private  int[] attackDistance;
    [SerializeField]
    private int[] attackDmage;
    [SerializeField]
    private AudioClip[] attacClip;
    void Awake()
    {
        mAudioSource = transform.GetComponent<AudioSource>();
    }
    private void HandleWeaponChanged(int weapon)
    {
        attackWeapon = weapon;
    }

    /// <summary>
    /// 射击敌人
    ///根据武器 编号进行控制
    ///1.摄像机位置为源头，发出一条视线
    /// 2.检查是否射中怪物
    ///3，射中的怪物受到伤害
    /// </summary>
    private void HandleAttackChanged(bool isAttack)
    {

       if (isAttack)
        {
            //1.摄像机位置为源头，发出一条视线
            Ray ray = new Ray(Camera.main.transform.position, Camera.main.transform.forward);
            // The clip plays on every shot, hit or miss, before the ray is tested.
            mAudioSource.PlayOneShot(attacClip[attackWeapon]);
            RaycastHit hitResult;
            // Only the nearest collider within range counts, so a monster standing behind another
            // object is not hit.
            if (Physics.Raycast(ray, out hitResult, attackDistance[attackWeapon]))
            {
                if (hitResult.transform.tag.Equals("master"))
                {
                    Master master = hitResult.transform.GetComponent<Master>();
                    int damage=0;
                    if (attackWeapon==1)
                    {
                        damage = GameControler.Instance.data.gunDamage.value;
                    }
                    if (attackWeapon == 2)
                    {
                        damage = GameControler.Instance.data.doubleGun.value;
                    }
                    if (attackWeapon == 3)
                    {
                        damage = GameControler.Instance.data.sniperDamage.value;
                    }

                    // The amount applied is the serialized per-weapon value at the weapon index.
                    master.Damage(hitResult.point, attackDmage[attackWeapon]);
                }
                // The hit object is checked against both tags in turn, but it carries only one
                // tag, so at most one branch runs.
                if (hitResult.transform.tag.Equals("boss"))
                {
                    Boss boss = hitResult.transform.GetComponent<Boss>();
                   
                    int damage = 1;
                    if (attackWeapon == 1)
                    {
                        damage = GameControler.Instance.data.gunDamage.value;
                    }
                    if (attackWeapon == 2)
                    {
                        damage = GameControler.Instance.data.doubleGun.value;
                    }
                    if (attackWeapon == 3)
                    {
                        damage = GameControler.Instance.data.sniperDamage.value;
                    }

                    boss.Damage(hitResult.point, attackDmage[attackWeapon]);
                }
            }
        }
    }


    void  OnEnable()
    {
         GameControler.Instance.data.attackWeapon.OnPropertyChanged += HandleWeaponChanged;
         GameControler.Instance.data.isAttack.OnPropertyChanged += HandleAttackChanged;
    }
    void OnDisable()
    {
        GameControler.Instance.data.attackWeapon.OnPropertyChanged -= HandleWeaponChanged;
        GameControler.Instance.data.isAttack.OnPropertyChanged -= HandleAttackChanged;
    }

}

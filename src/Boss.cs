/*
 * A chasing enemy with 5000 health that steers its NavMesh agent toward the player every frame.
 * While the player stays inside its trigger, it removes 30 to 59 from the shared player health
 * once per second. Its animator shows an attack or walk state, and a static counter tracks how
 * many bosses exist. Damage spawns hit or death effects and grants 30 score on death.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.AI;
public class Boss : MonoBehaviour
{
    private UnityEngine.AI.NavMeshAgent mNavMeshAgent;
    private bool isAttack = false;

    /// <summary>
    /// Raised in Awake and lowered in OnDestroy, so it counts live instances across all bosses.
    /// </summary>
    public static int bossNumber = 0;
    private int blood = 5000;
    public GameObject damageBloodFbx;
    public GameObject deathBloodFbx;
    private float attackTime = 1;
    public AudioClip hurt;
    public AudioClip attack;
    private AudioSource mAudioSource;
    private Animator myAnimator;
    void Awake()
    {
        mNavMeshAgent = transform.GetComponent<UnityEngine.AI.NavMeshAgent>();
        bossNumber++;
        mAudioSource = transform.GetComponent<AudioSource>();
        myAnimator = transform.GetComponent<Animator>();
    }

    void OnDestroy()
    {
        bossNumber--;
    }

    void Update()
    {
        if (isAttack)
        {

            // A one-second countdown that is reset whenever the player is outside the trigger, so
            // the first hit lands a full second after contact.
            attackTime -= Time.deltaTime;
            if (attackTime < 0)
            {
                attackTime = 1;
                // Random.Range with integers excludes the upper bound, giving 30 to 59.
                GameControler.Instance.data.blood.value -= Random.Range(30, 60);
                mAudioSource.PlayOneShot(attack);
            }
            // All known bools are cleared first so that only one animation bool is true at a time.
            ClearAllBool();
            myAnimator.SetBool("attack_01", true);
        }
        else
        {
            attackTime = 1;
            ClearAllBool();
            myAnimator.SetBool("walk", true);
        }
        mNavMeshAgent.SetDestination(Player.Instance.transform.position);

    }
    void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag.Equals("Player"))
        {
            isAttack = true;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.transform.tag.Equals("Player"))
        {
            isAttack = false;
        }
    }
    public void Damage(Vector3 hitPoint ,int damage)
    {
        // The hurt clip is skipped while any sound is playing, so rapid hits do not stack it.
        if (!mAudioSource.isPlaying)
        {
            mAudioSource.PlayOneShot(hurt);
        }
        blood -= damage;
        if (blood <= 0)
        {
            GameControler.Instance.data.score.value += 30;
            GameObject fx = Instantiate(deathBloodFbx, this.transform.position, this.transform.rotation);
            Destroy(fx, 1);
            Destroy(this.gameObject, 0);
        }
        else
        {
            GameObject fx = Instantiate(damageBloodFbx, hitPoint, this.transform.rotation);
            Destroy(fx, 1);
        }

    }

    void ClearAllBool()
    {
        myAnimator.SetBool("defy", false);
        myAnimator.SetBool("idle", false);
        myAnimator.SetBool("dizzy", false);
        myAnimator.SetBool("walk", false);
        myAnimator.SetBool("run", false);
        myAnimator.SetBool("jump", false);
        myAnimator.SetBool("die", false);
        myAnimator.SetBool("jump_left", false);
        myAnimator.SetBool("jump_right", false);
        myAnimator.SetBool("attack_01", false);
        myAnimator.SetBool("attack_03", false);
        myAnimator.SetBool("attack_02", false);
        myAnimator.SetBool("damage", false);
    }
}

/*
 * A basic enemy with 100 health that chases the player each frame with its NavMesh agent. While
 * the player is in its trigger, it removes 5 to 9 health once per second. A static counter tracks
 * live instances for the spawner. Damage plays a hurt sound and spawns a short-lived blood effect;
 * at zero health it also adds one point and removes the enemy.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.AI;
public class Master : MonoBehaviour
{
    private UnityEngine.AI.NavMeshAgent mNavMeshAgent;
    private bool isAttack = false;

    /// <summary>
    /// MasterIniter reads this count to lengthen its spawn intervals as enemies pile up.
    /// </summary>
    public static int masterNumber = 0;
    private int blood = 100;
    public GameObject damageBloodFbx;
    public GameObject deathBloodFbx;
    private float attackTime = 1;
    public AudioClip hurt;
    public AudioClip attack;
    private AudioSource mAudioSource;
    void Awake()
    {
        mNavMeshAgent = transform.GetComponent<UnityEngine.AI.NavMeshAgent>();
        blood = 100;
        masterNumber++;
        mAudioSource = transform.GetComponent<AudioSource>();
    }

    void OnDestroy()
    {
        masterNumber--;
    }

    void Update()
    {
        if (isAttack)
        {
            
            attackTime -= Time.deltaTime;
            if (attackTime<0)
            {
                attackTime = 1;
                GameControler.Instance.data.blood.value -= Random.Range(5, 10);
                mAudioSource.PlayOneShot(attack);
            }
        }
        else
        {
            attackTime = 1;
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
    public void Damage(Vector3 hitPoint,int damage)
    {
        if(!mAudioSource.isPlaying)
        {
            mAudioSource.PlayOneShot(hurt);
        }
        blood -= damage;
        if (blood <= 0)
        {
            GameControler.Instance.data.score.value++;
            // Destroy is deferred to the end of the frame, so the transform is still valid for the
            // effect spawned on the next line.
            Destroy(this.gameObject, 0);
            GameObject fx = Instantiate(deathBloodFbx, this.transform.position, this.transform.rotation);
            Destroy(fx, 1);
        }
        else
        {
           GameObject fx = Instantiate(damageBloodFbx,hitPoint , this.transform.rotation);
            Destroy(fx, 1);
        }

    }
}

/*
 * Spawns enemies at random ground points until health reaches zero. A ray cast down from 50 units
 * above a random spot, within plus or minus range of this object, places a regular enemy roughly
 * every second and a boss twenty times less often.
 */
using UnityEngine;

public class MasterIniter : MonoBehaviour
{

    [SerializeField]
    private GameObject master;

    [SerializeField]
    private GameObject boss;
    /// <summary>
    /// Both timers start at 0, so the first regular enemy and the first boss are attempted on the
    /// first frame.
    /// </summary>
    private float timer;
    private float bossTimer;
    [SerializeField]
    private float range = 150;
    private bool isGaming = true;
    // Update is called once per frame
    void Update()
    {
        if (!isGaming)
        {
            return;
        }
        timer -= Time.deltaTime;
        bossTimer -= Time.deltaTime;

        if (timer <= 0)
        {

            Vector3 origin = transform.position + new Vector3(Random.Range(-range, range), 50, Random.Range(-range, range));
            Ray ray = new Ray(origin, -transform.up);
            RaycastHit hitInfo;
            if (Physics.Raycast(ray, out hitInfo, 100))
            {
                Debug.DrawLine(ray.origin, hitInfo.point, Color.red);
                // A hit on anything other than the collider named Terrain leaves the timer
                // expired, so another spot is tried on the next frame.
                if (hitInfo.collider.name.Equals("Terrain"))
                {
                    // The interval grows with the number of live enemies: 10 alive gives 2 seconds
                    // here and 40 seconds for the boss.
                    timer = 1+(Master.masterNumber*0.1f);
                    Instantiate(master, hitInfo.point, this.transform.rotation);
                }
            }
        }
        if (bossTimer < 0)
        {
            Vector3 origin = transform.position + new Vector3(Random.Range(-range, range), 50, Random.Range(-range, range));
            Ray ray = new Ray(origin, -transform.up);
            RaycastHit hitInfo;
            if (Physics.Raycast(ray, out hitInfo, 100))
            {
                Debug.DrawLine(ray.origin, hitInfo.point, Color.red);
                if (hitInfo.collider.name.Equals("Terrain"))
                {
                    bossTimer = 20*(1 + (Master.masterNumber*0.1f));
                    Instantiate(boss, hitInfo.point, this.transform.rotation);
                }
            }
        }

    }
    void BloodHandler(int blood)
    {
        if (blood <= 0)
        {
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

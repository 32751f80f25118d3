/*
 * Keeps one background-music object alive across scene loads. The first instance marks itself
 * persistent, and any copy created when a scene loads again destroys itself in Awake.
 */
using UnityEngine;

public class BgGameObj : MonoBehaviour
{
    private static BgGameObj _instance;
    

    /// <summary>
    /// 永久背景音乐
    /// </summary>
    void Awake()
    { 

        if (_instance != null)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            _instance = this;
            DontDestroyOnLoad(this.gameObject); //不删除
        }
    }

    void Start()
    {

    }

    void Update()
    {

    }
}

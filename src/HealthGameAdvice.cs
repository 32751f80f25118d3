/*
 * Warning screen that starts loading the next scene in build order as soon as it appears and lets
 * that scene activate two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;
/// <summary>
/// 游戏警示
/// </summary>
public class HealthGameAdvice : MonoBehaviour
{

    AsyncOperation async;

    void Start ()
    {
        StartCoroutine(Load());
    }

    /// <summary>
    /// 预加载下一个场景，等待2秒
    /// </summary>
    /// <returns></returns>
    IEnumerator Load()
    {
        // async为一个异步更新场景的一个东西
        async = SceneManager.LoadSceneAsync((SceneManager.GetActiveScene().buildIndex+1));
        /*allowSceneActivation当为true时，一旦场景加载好，就会立刻切换到新场景；
        当为false时，场景加载操作完成的百分比最大为0.9，剩下的0.1留给allowSceneActivation的设定，
        值为true时，场景立刻切换。*/
        async.allowSceneActivation = false;

        Debug.Log("等待两秒");
        yield return new WaitForSeconds(2);
        // If loading takes longer than two seconds, the switch happens as soon as loading
        // finishes.
        async.allowSceneActivation = true;
    }

    
    void Update ()
    {
		
	}
}

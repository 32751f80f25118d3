/*
 * A popup that shows one message and destroys its own object when Quit is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipCanvas : MonoBehaviour {
    [SerializeField]
     Text tip;
    public void SetTip(string str)
    {
        tip.text = str;
    }
    public void Quit()
    {
         Destroy(gameObject);
    }
}

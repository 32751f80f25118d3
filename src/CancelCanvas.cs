/*
 * Button handlers that either quit the application or remove this dialog's object.
 */
using UnityEngine;

public class CancelCanvas : MonoBehaviour
{
    public void Quit()
    {
        Application.Quit();
    }

    public void Cancel()
    {
        Destroy(transform.gameObject);
    }
}

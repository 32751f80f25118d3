/*
 * Turns this object to the shared view angles, taking pitch from the view's y and yaw from its x,
 * with no roll.
 */
using UnityEngine;

public class ICamera : MonoBehaviour
{

    void OnEnable()
    {
        GameControler.Instance.data.view.OnPropertyChanged += HandleView;
    }
    void OnDisable()
    {
        GameControler.Instance.data.view.OnPropertyChanged -= HandleView;
    }
    void HandleView(Vector2 view)
    {
        this.transform.rotation = Quaternion.Euler(new Vector3(view.y, view.x, 0));
    }

}

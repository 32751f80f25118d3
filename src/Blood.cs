/*
 * Mirrors the shared player health into the Slider on the same object, setting the slider value to
 * each new health number while the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class Blood : MonoBehaviour
{
    private Slider bloodSlider;

    void Awake()
    {
        bloodSlider = transform.GetComponent<Slider>();
    }

    void HandleBlood(int blood)
    {
        bloodSlider.value = blood;
    }

    void OnEnable()
    {
        GameControler.Instance.data.blood.OnPropertyChanged += HandleBlood;
    }

    void OnDisable()
    {
        GameControler.Instance.data.blood.OnPropertyChanged -= HandleBlood;
    }
}

/*
 * Turns screen drags into shared view angles: yaw adds half the horizontal delta, and pitch
 * subtracts half the vertical delta and is clamped to the range -40 to 30 degrees, so dragging up
 * looks up.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ViewControl : EventTrigger
{
    private float viewX;
    private float viewY;
    private Vector2 view = Vector2.zero;

    public override void OnDrag(PointerEventData eventData)
    {
        viewX += eventData.delta.x / 2;
        viewY -= eventData.delta.y / 2;
        if (viewY > 30)
        {
            viewY = 30;
        }
        if (viewY < -40)
        {
            viewY = -40;
        }
        view.x = viewX;
        view.y = viewY;
        GameControler.Instance.data.view.value = view;
    }
}

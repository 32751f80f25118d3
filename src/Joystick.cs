/*
 * Virtual stick that sums drag deltas into an offset clamped to half the stick's size on each
 * axis. The child knob follows that offset, and the offset scaled to the range -1 to 1 is
 * published as the shared movement. A separate flag marks when a drag is active.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : EventTrigger
{

    private RectTransform mRectTransform;
    private RectTransform childRectTransform;
    private float rectHalfTransformWidth;
    private float rectHalfTransformHeight;

    private float offsetX;
    private float offsetY;


    private Vector2 movement;
    void Awake()
    {
        mRectTransform = transform.GetComponent<RectTransform>();
        childRectTransform = transform.GetChild(0).GetComponent<RectTransform>();
        // Half sizes are read once in Awake, so a later resize of the stick is not picked up.
        rectHalfTransformWidth = mRectTransform.rect.width / 2;
        rectHalfTransformHeight = mRectTransform.rect.height / 2;
    }
    public override void OnBeginDrag(PointerEventData eventData)
    {
        offsetX = 0;
        offsetY = 0;
        GameControler.Instance.data.isMovement.value = true;
    }
    public override void OnDrag(PointerEventData eventData)
    {
        offsetX += eventData.delta.x;
        offsetY += eventData.delta.y;
        if (Mathf.Abs(offsetX) > rectHalfTransformWidth)
        {
            // Keeps the sign and clamps the magnitude: with a half width of 100, an offset of -150
            // becomes -100.
            offsetX = rectHalfTransformWidth * offsetX / Mathf.Abs(offsetX);
        }
        if (Mathf.Abs(offsetY) > rectHalfTransformHeight)
        {
             offsetY = rectHalfTransformHeight * offsetY / Mathf.Abs(offsetY);
        }

        movement.x = offsetX;
        movement.y = offsetY;
        childRectTransform.anchoredPosition = movement;

        movement.x /= rectHalfTransformWidth;
        movement.y /= rectHalfTransformHeight;

        if(movement.y < 0)
        {
            // Backward input is halved: with a half height of 100, an offset of -80 gives -0.8 and
            // then -0.4.
            movement.y /= 2;
        }

        GameControler.Instance.data.movement.value = movement;
    }
    public override void OnEndDrag(PointerEventData eventData)
    {
        GameControler.Instance.data.isMovement.value = false;
        childRectTransform.anchoredPosition = Vector2.zero;
    }
}

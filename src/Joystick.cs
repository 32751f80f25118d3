using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : EventTrigger
{

    private RectTransform mRectTransform;
    private RectTransform childRectTransform;
    private float rectHalfTransformWidth;
    private float rectHalfTransformHeight;

    private float delayX;
    private float delayY;


    private Vector2 movement;
    void Awake()
    {
        mRectTransform = transform.GetComponent<RectTransform>();
        childRectTransform = transform.GetChild(0).GetComponent<RectTransform>();
        rectHalfTransformWidth = mRectTransform.rect.width / 2;
        rectHalfTransformHeight = mRectTransform.rect.height / 2;
    }
    public override void OnBeginDrag(PointerEventData eventData)
    {
        // Offsets restart at zero on each drag, so the knob is measured from its centre.
        delayX = 0;
        delayY = 0;
        GameControler.Instance.data.isMovement.value = true;
    }
    public override void OnDrag(PointerEventData eventData)
    {
        delayX += eventData.delta.x;
        delayY += eventData.delta.y;
        // Each axis is clamped to half the pad size, keeping its sign. With a width of 200, an
        // offset of -150 becomes -100.
        if (Mathf.Abs(delayX) > rectHalfTransformWidth)
        {
            delayX = rectHalfTransformWidth * delayX / Mathf.Abs(delayX);
        }
        if (Mathf.Abs(delayY) > rectHalfTransformHeight)
        {
             delayY = rectHalfTransformHeight * delayY / Mathf.Abs(delayY);
        }

        movement.x = delayX;
        movement.y = delayY;
        childRectTransform.anchoredPosition = movement;

        // Scales each axis to the range -1 to 1.
        movement.x /= rectHalfTransformWidth;
        movement.y /= rectHalfTransformHeight;

        // Backward input is halved, so a full pull back reads -0.5.
        if(movement.y < 0)
        {
            movement.y /= 2;
        }

        GameControler.Instance.data.movement.value = movement;
    }
    public override void OnEndDrag(PointerEventData eventData)
    {
        GameControler.Instance.data.isMovement.value = false;
        // Recentres the knob on release.
        childRectTransform.anchoredPosition = Vector2.zero;
    }
}

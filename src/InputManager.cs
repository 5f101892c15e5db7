/*
 * Classifies the first touch as a single directional swipe or a tap, measuring movement in
 * physical inches so the threshold behaves alike across screen densities. DetectSwipe is polled
 * repeatedly, and its fields carry the start position and whether a swipe already fired from one
 * call to the next. They reset whenever no touch is present or a UI button is selected.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputManager : MonoBehaviour
{
    public enum INPUT
    {
        SWIPE_UP,
        SWIPE_DOWN,
        SWIPE_LEFT,
        SWIPE_RIGHT,
        TAP,
        TAP_SHIRT,
        NONE
    }

    Vector2 toucheDeltaDistance = Vector2.zero;
    INPUT input = INPUT.NONE;
    /// <summary>
    /// Latches after one swipe, so a single drag reports only once until the gesture state resets.
    /// </summary>
    bool swipped = false;
    bool fingerDown = false;
    bool moved = false;
    float deltaDistanceInch;
    float dequeueTime = 0.2f;
    Vector2 init_pos;
    /// <summary>
    /// 0.05 inch is 12 px at the fallback density of 240 dpi.
    /// </summary>
    const float threshold_inch = 0.05f;
    public float dpi;

    public class MyInput
    {
        public INPUT input;
        public float nextTimeDequeue;
    }
    List<MyInput> list = new List<MyInput>();


    void Start()
    {
        mobileIntegration.DisplayMetricsAndroid();
        dpi = mobileIntegration.DensityDPI;
        // Non-positive readings fall back to 240 dpi, and the clamp keeps the inch conversion away
        // from tiny or extreme densities.
        if (dpi <= 0f)
        {
            dpi = 240f;
        }
        dpi = Mathf.Clamp(dpi, 120f, 2000f);
    }

    public INPUT DetectSwipeWithTapPosition(ref Vector2 tapPosition)
    {
        INPUT input = DetectSwipe();
        // TAP is only produced while a touch is present, so GetTouch(0) is valid here.
        if (input == INPUT.TAP)
            tapPosition = Input.GetTouch(0).position;
        else
            tapPosition = Vector2.zero;

        return input;
    }

    public INPUT DetectSwipe()
    {
        INPUT detected = INPUT.NONE;
        // A selected UI button discards the gesture state, so the press never counts as a swipe or
        // tap.
        if (UnityEngine.EventSystems.EventSystem.current != null && UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject && UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.GetComponent<UnityEngine.UI.Button>() != null)
        {
            toucheDeltaDistance = Vector2.zero;
            deltaDistanceInch = 0;
            swipped = false;
            moved = false;
            detected = INPUT.NONE;
            return detected;
        }

        if (Input.touchCount == 0)
        {
            toucheDeltaDistance = Vector2.zero;
            deltaDistanceInch = 0;
            swipped = false;
            moved = false;
            detected = INPUT.NONE;
            return detected;
        }

        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
            fingerDown = true;
            moved = false;
            init_pos = Input.GetTouch(0).position;
        }

        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
        {
            moved = true;
            toucheDeltaDistance = Input.GetTouch(0).position - init_pos;
            // Distance is measured from the touch start, not from the last frame, so slow drags
            // accumulate toward the threshold.
            deltaDistanceInch = toucheDeltaDistance.magnitude / dpi;
            if (deltaDistanceInch >= threshold_inch && swipped == false)
            {
                fingerDown = false;
                Vector2 direction = toucheDeltaDistance.normalized;
                // Strict comparisons mean an exactly diagonal move, such as direction (0.707,
                // 0.707), matches no branch. That leaves swipped false, so later movement can
                // still be classified.
                if (direction.x > 0 && direction.x > Mathf.Abs(direction.y))
                {
                    swipped = true;
                    detected = INPUT.SWIPE_RIGHT;
                    return detected;
                }
                else if (direction.x < 0 && Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
                {
                    swipped = true;
                    detected = INPUT.SWIPE_LEFT;
                    return detected;
                }
                else if (direction.y > 0 && direction.y > Mathf.Abs(direction.x))
                {
                    swipped = true;
                    detected = INPUT.SWIPE_UP;
                    return detected;
                }
                else if (direction.y < 0 && Mathf.Abs(direction.y) > Mathf.Abs(direction.x))
                {
                    swipped = true;
                    detected = INPUT.SWIPE_DOWN;
                    return detected;
                }
            }
        }

        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
        {
            // A tap needs the touch to have begun under tracking and the total movement to stay
            // below the threshold. After a swipe, fingerDown is false, so the release is not a
            // tap.
            if (fingerDown && deltaDistanceInch < threshold_inch)
            {
                detected = INPUT.TAP;
                return detected;
            }
            fingerDown = false;
        }
        return detected;
    }
}

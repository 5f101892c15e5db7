using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Classifies the first touch into a single swipe direction or a tap, using a distance threshold
/// measured in inches.
/// </summary>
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
    bool swipped = false;
    bool fingerDown = false;
    bool moved = false;
    float deltaDistanceInch;
    float dequeueTime = 0.2f;
    Vector2 init_pos;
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
        if (dpi <= 0f)
        {
            // Falls back to 240 dpi when the device reports no density. The value is then kept
            // within 120..2000 so that inch conversions stay finite.
            dpi = 240f;
        }
        dpi = Mathf.Clamp(dpi, 120f, 2000f);
    }

    public INPUT DetectSwipeWithTapPosition(ref Vector2 tapPosition)
    {
        INPUT input = DetectSwipe();
        // The tap position is read from touch 0, which still exists in the frame where it ends.
        if (input == INPUT.TAP)
            tapPosition = Input.GetTouch(0).position;
        else
            tapPosition = Vector2.zero;

        return input;
    }

    public INPUT DetectSwipe()
    {
        INPUT de = INPUT.NONE;
        if (UnityEngine.EventSystems.EventSystem.current != null && UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject && UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.GetComponent<UnityEngine.UI.Button>() != null)
        {
            toucheDeltaDistance = Vector2.zero;
            deltaDistanceInch = 0;
            swipped = false;
            moved = false;
            de = INPUT.NONE;
            return de;
        }

        if (Input.touchCount == 0)
        {
            toucheDeltaDistance = Vector2.zero;
            deltaDistanceInch = 0;
            swipped = false;
            moved = false;
            de = INPUT.NONE;
            return de;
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
            deltaDistanceInch = toucheDeltaDistance.magnitude / dpi;
            // Fires only once per touch. After that, `swipped` blocks further swipes until all
            // touches lift.
            if (deltaDistanceInch >= threshold_inch && swipped == false)
            {
                fingerDown = false;
                Vector2 aux = toucheDeltaDistance.normalized;
                if (aux.x > 0 && aux.x > Mathf.Abs(aux.y))
                {
                    swipped = true;
                    de = INPUT.SWIPE_RIGHT;
                    return de;
                }
                else if (aux.x < 0 && Mathf.Abs(aux.x) > Mathf.Abs(aux.y))
                {
                    swipped = true;
                    de = INPUT.SWIPE_LEFT;
                    return de;
                }
                else if (aux.y > 0 && aux.y > Mathf.Abs(aux.x))
                {
                    swipped = true;
                    de = INPUT.SWIPE_UP;
                    return de;
                }
                else if (aux.y < 0 && Mathf.Abs(aux.y) > Mathf.Abs(aux.x))
                {
                    swipped = true;
                    de = INPUT.SWIPE_DOWN;
                    return de;
                }
            }
        }

        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
        {
            // A touch counts as a tap only if it never passed the swipe threshold. The threshold
            // is 0.05 inch, which is 12 px at 240 dpi.
            if (fingerDown && deltaDistanceInch < threshold_inch)
            {
                de = INPUT.TAP;
                return de;
            }
            fingerDown = false;
        }
        return de;
    }
}

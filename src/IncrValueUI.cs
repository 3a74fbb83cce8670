/*
 * Text display that counts its shown number toward a target value. Each frame, ValueUpdate moves
 * showValue toward value at a speed scaled by the gap's order of magnitude, or jumps straight to
 * it when instant is set. It redraws only when the shown number changed. UpdateShownText truncates
 * to the set decimals and zero-pads to minLength.
 */
using UnityEngine;

public class IncrValueUI : MonoBehaviour
{
    public float value = 0;
    protected float showValue = 0;
    protected float showFinalValue = 0;

    public float valueIncreaseSpeed = 0f;
    public float valueDecreaseSpeed = 0f;

    public bool instant = false;
    public SpriteText showText;

    public int decimals = 0;
    public int minLength = 0;



    void Update()
    {
        ValueUpdate();
    }

    protected void ValueUpdate()
    {
        bool update = false;

        if (!instant) {
            // multMin becomes the smallest power of ten above the gap, and at least 10. A gap of
            // 250 gives 1000, so a speed of 1 moves 1000 per second and large gaps close quickly.
            int multMin = 10;
            while (Mathf.Abs(value-showValue) >= multMin) {
                multMin *= 10;
            }
            if (showValue < value) {
                // Clamping means the shown value never passes the target.
                showValue = Mathf.Min(showValue + valueIncreaseSpeed*multMin*Time.deltaTime,value);
                update = true;
            } else if (showValue > value) {
                showValue = Mathf.Max(showValue - valueDecreaseSpeed*multMin*Time.deltaTime,value);
                update = true;
            }
        } else {
            if (showValue != value) {
                showValue = value;
                update = true;
            }
        }

        if (update) {
            UpdateShownText();
        }
    }

    protected void UpdateShownText()
    {
        showFinalValue = showValue;
        // Negative decimals leave the value unrounded. Example with decimals 2: 3.14159 becomes
        // 314.159, truncates to 314, and divides back to 3.14.
        if (decimals >= 0) {
            if (decimals == 0) {
                showFinalValue = (int)showFinalValue;
            } else {
                float mult = Mathf.Pow(10,decimals);
                showFinalValue *= mult;
                showFinalValue = (int)showFinalValue;
                showFinalValue /= mult;
            }
        }

        string str = string.Empty + showFinalValue;
        while (str.Length < minLength) {
            str = "0" + str;
        }

        showText.text = str;
    }
}

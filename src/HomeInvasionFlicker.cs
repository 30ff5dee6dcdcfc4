/*
 * Controls the fading of a fill slider and a hint label that are children of this object. While
 * the slider is filling, the hint stays opaque and the slider pulses only once it is past 90%
 * full. Once the slider is full, it stays opaque and the hint pulses while HomePanel.Me is null.
 * Start caches both children, and each frame Update chooses which fade to advance, if any.
 */
using UnityEngine.UI;
using UnityEngine;

public class HomeInvasionFlicker : MonoBehaviour
{
    Text HintText;
    /// <summary>
    /// SliderFlicker and HintFlicker share this direction flag: false fades alpha up and true fades
    /// it down. Update runs at most one of them per frame, so whichever runs takes over the
    /// direction the other left.
    /// </summary>
    bool IsFlicker;
    Image FlickerImage;
    [SerializeField]
    float FlickerSpeed = 1.5f;

    int num = 0;

    void Start()
    {
        FlickerImage = transform.FindChild("Slider").GetComponent<Image>();
        HintText = transform.FindChild("Hint").GetComponent<Text>();
    }

    void SliderFlicker()
    {
        if (!IsFlicker)
        {
            // Alpha moves by FlickerSpeed per second, so at 1.5 a fade from 0 to 1 takes about
            // 0.67 s. The flag flips after the step that crosses the limit.
            FlickerImage.color = new Color(FlickerImage.color.r, FlickerImage.color.g, FlickerImage.color.b, FlickerImage.color.a + FlickerSpeed * Time.deltaTime);
            if (FlickerImage.color.a >= 1.0f)
                IsFlicker = true;
        }
        else
        {
            FlickerImage.color = new Color(FlickerImage.color.r, FlickerImage.color.g , FlickerImage.color.b, FlickerImage.color.a - FlickerSpeed * Time.deltaTime);
            if (FlickerImage.color.a <= 0.0f)
            {
                ++num;
                IsFlicker = false;
            }
        }
    }

    void HintFlicker()
    {
        if (!IsFlicker)
        {
            HintText.color = new Color(HintText.color.r, HintText.color.g, HintText.color.b, HintText.color.a + FlickerSpeed * Time.deltaTime);
            if (HintText.color.a >= 1.0f)
                IsFlicker = true;
        }
        else
        {
            HintText.color = new Color(HintText.color.r, HintText.color.g, HintText.color.b, HintText.color.a - FlickerSpeed * Time.deltaTime);
            if (HintText.color.a <= 0.0f)
            {
                ++num;
                IsFlicker = false;
            }
        }
    }

    void Update()
    {
        if (FlickerImage.fillAmount < 1)
        {
            HintText.color = new Color(HintText.color.r, HintText.color.g, HintText.color.b, 1);
            if (FlickerImage.fillAmount > 0.9f)
                SliderFlicker();
            else
                FlickerImage.color = new Color(FlickerImage.color.r, FlickerImage.color.g, FlickerImage.color.b, 1);
        }
        else
        {
            FlickerImage.color = new Color(FlickerImage.color.r, FlickerImage.color.g, FlickerImage.color.b, 1);
            if (HomePanel.Me == null)
                HintFlicker();
            else
                HintText.color = new Color(HintText.color.r, HintText.color.g, HintText.color.b, 1);
        }
    }
}

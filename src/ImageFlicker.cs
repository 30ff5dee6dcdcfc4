/*
 * Fades the attached Image in and out a set number of times and then deactivates its GameObject.
 * Start hides the image at alpha 0, and Update advances the fade only while TimeSchedule.Me
 * reports no timeout.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageFlicker : MonoBehaviour
{
    bool IsFlicker;
    Image FlickerImage;
    [SerializeField]
    float FlickerSpeed = 1.5f;
    [SerializeField]
    public float FlickerTimes = 1;

    int num = 0;

    // Use this for initialization
    void Start()
    {
        FlickerImage = transform.GetComponent<Image>();
        FlickerImage.color = new Color(FlickerImage.color.r, FlickerImage.color.g, FlickerImage.color.b, 0);
    }

    void Flicker()
    {
        if (!IsFlicker)
        {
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
                // One count is a full fade in and out, which takes about 1.33 s at FlickerSpeed
                // 1.5, so FlickerTimes 1 hides the image after one pulse. A negative FlickerTimes
                // never passes this test, so the pulse repeats forever. num resets here so that
                // re-enabling the object starts a fresh count.
                if (num >= FlickerTimes && FlickerTimes > 0)
                {
                    num = 0;
                    gameObject.SetActive(false);
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!TimeSchedule.Me.GetIsTimeOut())
        {
            if (FlickerTimes == 0)
            {
                FlickerImage.color = new Color(FlickerImage.color.r, FlickerImage.color.g, FlickerImage.color.b, 1);
            }
            else
            {
                Flicker();
            }
        }
    }
}

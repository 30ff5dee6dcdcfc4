/*
 * Grows the attached Text until its x scale reaches 1.5, holds it for a second, then resets its
 * scale and alpha and deactivates it.
 */
using UnityEngine.UI;
using UnityEngine;

public class TextFlicker : MonoBehaviour
{
    Text text;
    float BigTime = 0;
    float MaxSize = 1.5f;
    float speed = 0.5f;
    float ShowTime = 1f;

    // Use this for initialization
    void Start()
    {
        text = transform.GetComponent<Text>();
    }

    void UpdateText()
    {
        if (transform.localScale.x < MaxSize)
        {
            // x grows by 1 per second and y by half that, so starting from scale 1, x reaches 1.5
            // after 0.5 s while y reaches 1.25.
            transform.localScale = new Vector3(transform.localScale.x + Time.deltaTime, transform.localScale.y + Time.deltaTime* speed);
        }
        else
        {
            // A BigTime of 0 means the hold has not started yet. It records the moment the size
            // limit is first reached.
            if (BigTime == 0)
                BigTime = Time.time;

            if (Time.time - BigTime > ShowTime)
            {
                BigTime = 0;
                transform.localScale = new Vector3(1, 1, 1);
                text.color = new Color(text.color.r, text.color.g, text.color.b, 1);
                transform.gameObject.SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        UpdateText();
    }
}

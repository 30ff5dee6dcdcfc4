/*
 * Pause overlay. Start shows only the hint image that matches the player's language setting and
 * wires the Play button, which resumes timing and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PausePanel : MonoBehaviour
{
    Button PlayBtn;
    GameSystem GSystem;
    // Use this for initialization

    void Start()
    {
        GSystem = PlayerData.Me.GetGSystem();

        // Only indices 0 to 2 are toggled. A language value outside that range hides all three
        // images.
        for (int i = 0; i < 3; i++)
        {
            if (i == GSystem.language)
            {
                transform.FindChild("ImageHint_" + i).gameObject.SetActive(true);
            }
            else
            {
                transform.FindChild("ImageHint_" + i).gameObject.SetActive(false);
            }
        }

        PlayBtn = transform.FindChild("Play").GetComponent<Button>();
        PlayBtn.onClick.AddListener(OnClickPlay);
    }

    void OnClickPlay()
    {
        // The time-out flag is cleared before the panel closes.
        TimeSchedule.Me.SetIsTimeOut(false);
        LoadPanel.ClosePanel(gameObject.name);
    }
    // Update is called once per frame
    void Update()
    {

    }
}

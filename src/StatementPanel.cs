using UnityEngine;

/// <summary>
/// The first screen on Android: it shows the game's statement, which the prefab held, for a moment,
/// then opens the title screen and closes itself.
/// </summary>
public class StatementPanel : MonoBehaviour
{
    /// <summary>
    /// Seconds the statement stays up.
    /// </summary>
    const float ShowTime = 2f;

    void Start()
    {
        Invoke("OpenStartUI", ShowTime);
    }

    void OpenStartUI()
    {
        LoadPanel.AddPanel("StartUIPanel");
        LoadPanel.ClosePanel(name);
    }
}

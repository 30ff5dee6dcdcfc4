/*
 * Plays a weather sound on the attached AudioSource, chosen from the world's weather ID and gated
 * by the music setting. Start caches the components; Update re-checks every frame and reloads a
 * clip only when the wanted one changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeatherEffectSound : MonoBehaviour
{
    private AudioSource WeatherAudio;
    private WorldBaseInfo WorldInfo;
    private GameSystem GSystem;

    private void Start()
    {
        WeatherAudio = transform.GetComponent<AudioSource>();
        WorldInfo = PlayerData.Me.GetWorldInfo();
        GSystem = PlayerData.Me.GetGSystem();
    }
    //更新音效
    private void UpdateWeatherSound()
    {
        // Re-fetched every frame rather than relying on the copy cached in Start.
        GSystem = PlayerData.Me.GetGSystem();
        if (!GSystem.IsOpenMusic)
        {
            if (WeatherAudio.isPlaying)
                WeatherAudio.Stop();
        }
        else
        {
            // With no world info or a zero weather ID, this frame only retries the fetch and
            // leaves any current sound playing.
            if (WorldInfo == null || WorldInfo.WeatherID == 0)
                WorldInfo = PlayerData.Me.GetWorldInfo();
            else
            {
                int SoundID = WorldInfo.WeatherID;
                switch (SoundID)
                {
                    //60号天气使用56号音效
                    case 56:
                    case 59:
                    case 60:
                        {
                            // Weather 60 maps to sound 56, so moving between weather 56 and 60
                            // keeps the same clip.
                            if (SoundID == 60)
                                SoundID = 56;
                            // Clips are matched by name, so a reload happens only when the name
                            // differs from the ID string.
                            if (WeatherAudio.clip == null || WeatherAudio.clip.name != "" + SoundID)
                            {
                                AudioClip Clip = LoadMusic.GetWeatherAudio("" + SoundID);
                                WeatherAudio.clip = Clip;
                                // A failed load leaves the clip null, so the next frame tries
                                // loading again.
                                if (Clip != null)
                                    WeatherAudio.Play();
                            }
                            else if (WeatherAudio.clip != null && !WeatherAudio.isPlaying)
                                WeatherAudio.Play();
                        }
                        break;
                    // Any other weather ID has no sound, so playback stops.
                    default:
                        if (WeatherAudio.isPlaying)
                            WeatherAudio.Stop();
                        break;
                }
            }
        }
    }
    void Update()
    {
        UpdateWeatherSound();
    }
}

using UnityEngine;

/// <summary>
/// One ambient sound of the season (a clone of AudioPanel's WeatherItem, one per voice_def id of
/// the scene's season list). Under each weather it sounds or keeps quiet by the chance that its
/// weather_para gives that weather, rolled again whenever the weather changes.
/// </summary>
public class WatherAudioPlay : MonoBehaviour
{
    private CSV.voice_def VoiceDef;
    private AudioSource ThisAudio;
    private int RolledWeatherID;
    private bool IsPlay;

    public void Init(int VoiceID)
    {
        VoiceDef = CSV.voice_def.Get(VoiceID);
        ThisAudio = transform.GetComponent<AudioSource>();
        // No weather is rolled yet, so the first Update rolls the current one.
        RolledWeatherID = 0;
        IsPlay = false;
        if (VoiceDef != null)
        {
            // Ambient clips sit with the season sounds, named by the voice id.
            ThisAudio.clip = LoadMusic.GetSeasonAudio(string.Empty + VoiceID);
            ThisAudio.loop = true;
        }
    }

    /// <summary>
    /// weather_para holds a chance out of 10000 for each weather from 55 on; a weather past its end
    /// gives no sound.
    /// </summary>
    private bool RollPlay(int WeatherID)
    {
        int index = WeatherID - 55;
        if (index < 0 || index >= VoiceDef.weather_para.Length)
        {
            return false;
        }
        return Random.Range(1, 10000) < VoiceDef.weather_para[index];
    }

    void Update()
    {
        if (VoiceDef == null || ThisAudio.clip == null)
        {
            return;
        }
        // Fetched each frame: loading a save replaces the world info.
        int WeatherID = PlayerData.Me.GetWorldInfo().WeatherID;
        if (WeatherID != RolledWeatherID)
        {
            RolledWeatherID = WeatherID;
            IsPlay = RollPlay(WeatherID);
        }

        // An ambience of the season, so it follows the music switch and volume as the season and
        // weather sources do.
        GameSystem GSystem = PlayerData.Me.GetGSystem();
        if (IsPlay && GSystem.IsOpenMusic)
        {
            ThisAudio.volume = float.Parse(GSystem.MusicVolume);
            if (!ThisAudio.isPlaying)
            {
                ThisAudio.Play();
            }
        }
        else if (ThisAudio.isPlaying)
        {
            ThisAudio.Stop();
        }
    }
}

/*
 * Plays the game's sounds through child AudioSource objects, one per channel: background and event
 * music, season, weather, monsters, pets, player, movement, UI and button clicks. Awake finds each
 * child by name and assigns the static Me instance that other code calls through. SetGSystem must
 * run before the play methods, because most of them read the music and sound switches from
 * GSystem; it also applies the saved volumes. The clip-setting methods swap in a different clip
 * and start it, or replay the current clip only once it has stopped, so repeated calls don't cut
 * off a sound already playing.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 对音乐测试脚本
/// </summary>
public class WeatherAudionInfo{
    public int ID = 0;
    public int playTimes = 0;
    public long playerTimes = 0;
    public bool IsLoop = false;
}


public class AudioPanel : MonoBehaviour {
    /// <summary>
    /// Set in Awake and read through Me; if a second AudioPanel wakes, it replaces the first.
    /// </summary>
    private static AudioPanel ms_me;

    /// <summary>
    /// Template item cloned once per weather sound, and the parent the clones go under; both are
    /// found in Awake.
    /// </summary>
    private Transform WeatherItemTrans;
    private Transform WeatherListTrans;

    private AudioSource OtherSound;

    private AudioSource BGAudio;
    private AudioSource PetAudio;
    private AudioSource EventBGAudio;
    private AudioSource UIOverAudio;
    private AudioSource SeasonAudio;
    private AudioSource WeatherAudio;
    private AudioSource MonsterAudio;
    private AudioSource PlayerAudio;
    private AudioSource MoveAudio;
    private AudioSource ClickBtnAudio;

    private GameSystem GSystem;
    private WorldBaseInfo WorldInfo;

    private List<WeatherAudionInfo> WeatherAudionList = new List<WeatherAudionInfo>();

    public static AudioPanel Me {
        get {
            return ms_me;
        }
    }
    void Awake() {
        ms_me = this;
        // Each channel is a child with a fixed name. If a child is missing, FindChild returns null
        // and GetComponent throws, so the child layout must match these names.
        BGAudio = transform.FindChild("BG").GetComponent<AudioSource>();
        EventBGAudio = transform.FindChild("EventBG").GetComponent<AudioSource>();
        UIOverAudio = transform.FindChild("UIOver").GetComponent<AudioSource>();
        SeasonAudio = transform.FindChild("Season").GetComponent<AudioSource>();
        WeatherAudio = transform.FindChild("Weather").GetComponent<AudioSource>();
        MonsterAudio = transform.FindChild("Monster").GetComponent<AudioSource>();
        PetAudio = transform.FindChild("Pet").GetComponent<AudioSource>();
        PlayerAudio = transform.FindChild("Player").GetComponent<AudioSource>();
        MoveAudio = transform.FindChild("Move").GetComponent<AudioSource>();
        ClickBtnAudio = transform.FindChild("ClickBtn").GetComponent<AudioSource>();
        OtherSound = transform.FindChild("OtherSound").GetComponent<AudioSource>();

        // Cached once, so IsPlayer and InitWeatherSound read season and weather from this object;
        // PlayerData must already be set up when Awake runs.
        WorldInfo = PlayerData.Me.GetWorldInfo();

        WeatherItemTrans = transform.FindChild("WeatherItem");
        WeatherListTrans = transform.FindChild("WeatherList");
    }
	void Start () {
    }

    /// <summary>
    /// Music volume goes to the background, season and weather channels, and sound volume to the
    /// effect channels. EventBG, Pet and OtherSound are not touched here and keep their current
    /// volume. The settings are strings parsed as floats, so "0.5" gives half volume.
    /// </summary>
    public void SetVolume(){
        BGAudio.volume = float.Parse(GSystem.MusicVolume);
        UIOverAudio.volume = float.Parse(GSystem.SoundVolume);
        SeasonAudio.volume = float.Parse(GSystem.MusicVolume);
        WeatherAudio.volume = float.Parse(GSystem.MusicVolume);
        MonsterAudio.volume = float.Parse(GSystem.SoundVolume);
        PlayerAudio.volume = float.Parse(GSystem.SoundVolume);
        MoveAudio.volume = float.Parse(GSystem.SoundVolume);
        ClickBtnAudio.volume = float.Parse(GSystem.SoundVolume);
    }

    /// <summary>
    /// 获取系统参数
    /// </summary>
    public void SetGSystem() {
        // Must run before the play methods, which read IsOpenMusic and IsOpenSound from the
        // GSystem fetched here.
        GSystem = PlayerData.Me.GetGSystem();
        SetVolume();
    }

    /// <summary>
    /// 设置当前场景音乐
    /// </summary>
    /// <param name="BGName"></param>
    public void SetEventBGAudio(string BGName) {
        // With music off nothing changes, so a clip that is already playing keeps playing.
        if (GSystem.IsOpenMusic) {
            // Clips are matched by name here, so a new clip is loaded only when BGName differs
            // from the current clip's name.
            if (EventBGAudio.clip == null || EventBGAudio.clip.name != BGName) {
                EventBGAudio.clip = LoadMusic.GetBGAudio(BGName);
                EventBGAudio.Play();
                // The battle music is paused rather than stopped, so its clip stays assigned.
                BGAudio.Pause();
            }
            else {
                if (!EventBGAudio.isPlaying) {
                    EventBGAudio.Play();
                    BGAudio.Pause();
                }
            }
        }
    }

    /// <summary>
    /// 设置战斗场景音乐
    /// </summary>
    /// <param name="BGName"></param>
    public void SetBGAudio(string BGName) {
        // Works like SetEventBGAudio on the battle channel, except that the event music is stopped
        // rather than paused.
        if (GSystem.IsOpenMusic) {
            if (BGAudio.clip == null || BGAudio.clip.name != BGName) {
                BGAudio.clip = LoadMusic.GetBGAudio(BGName);
                BGAudio.Play();
                EventBGAudio.Stop();
            }
            else {
                if (!BGAudio.isPlaying) {
                    BGAudio.Play();
                    EventBGAudio.Stop();
                }
            }
        }
    }

    /// <summary>
    /// 设置天气声音
    /// </summary>
    /// <param name="WeatherID"></param>
    public void SetWeatherAudio(int WeatherID) {
    }

    //是否停止
    public void StopWeatherAudio() {
        WeatherAudio.Stop();
    }

    //设置怪物声音种类
    public void SetMonsterAudio(string Name) {
        // A clip is fetched on every call and compared by reference with the current one. Only a
        // different clip restarts the channel, and the same clip replays only after it has
        // finished.
        if (GSystem.IsOpenSound) {
            AudioClip audio = LoadMusic.GetMonsterAudio(Name);
            if (MonsterAudio.clip == null || MonsterAudio.clip != audio) {
                MonsterAudio.clip = audio;
                MonsterAudio.Play();
            }
            else {
                if (!MonsterAudio.isPlaying) {
                    MonsterAudio.Play();
                }
            }
        }
    }

    //设置怪物攻击声音(眩晕,击晕，遗忘，静音)
    public void SetMonsterAtt(string Name) {
        if (GSystem.IsOpenSound) {
            // Shares MonsterAudio with the other monster sounds, so switching to an attack clip
            // cuts off any monster sound still playing.
            AudioClip audio = LoadMusic.GetMonsterAtt(Name);
            if (MonsterAudio.clip == null || MonsterAudio.clip != audio) {
                MonsterAudio.clip = audio;
                MonsterAudio.Play();
            }
            else {
                if (!MonsterAudio.isPlaying) {
                    MonsterAudio.Play();
                }
            }
        }
    }

    //怪物受创声音
    public void SetMonsterInjure(string Name) {
        if (GSystem.IsOpenSound) {
            AudioClip audio = LoadMusic.GetMonsterInjure(Name);
            if (MonsterAudio.clip == null || MonsterAudio.clip != audio) {
                MonsterAudio.clip = audio;
                MonsterAudio.Play();
            }
            else {
                if (!MonsterAudio.isPlaying) {
                    MonsterAudio.Play();
                }
            }
        }
    }

    //设置宠物攻击声音
    public void SetPetAtt(string Name) {
        if (GSystem.IsOpenSound) {
            // Pet clips come from the monster loaders but play on the separate Pet channel, so
            // they don't interrupt monster sounds.
            AudioClip audio = LoadMusic.GetMonsterAtt(Name);
            if (PetAudio.clip == null || PetAudio.clip != audio) {
                PetAudio.clip = audio;
                PetAudio.Play();
            }
            else {
                if (!PetAudio.isPlaying) {
                    PetAudio.Play();
                }
            }
        }
    }


    //宠物受创声音
    public void SetPetInjure(string Name) {
        if (GSystem.IsOpenSound) {
            AudioClip audio = LoadMusic.GetMonsterInjure(Name);
            if (PetAudio.clip == null || PetAudio.clip != audio) {
                PetAudio.clip = audio;
                PetAudio.Play();
            }
            else {
                if (!PetAudio.isPlaying) {
                    PetAudio.Play();
                }
            }
        }
    }


    //设置玩家攻击声音
    public void SetPlayerAtt(string Name) {
        if (GSystem.IsOpenSound) {
            // Attack and injury sounds share PlayerAudio, so a new clip replaces any player sound
            // still playing.
            AudioClip audio = LoadMusic.GetPlayerAtt(Name);
            if (PlayerAudio.clip == null || PlayerAudio.clip != audio) {
                PlayerAudio.clip = audio;
                PlayerAudio.Play();
            }
            else {
                if (!PlayerAudio.isPlaying) {
                    PlayerAudio.Play();
                }
            }
        }
    }


    //玩家受创声音
    public void SetPlayerInjure(string Name) {
        if (GSystem.IsOpenSound) {
            AudioClip audio = LoadMusic.GetPlayerInjure(Name);
            if (PlayerAudio.clip == null || PlayerAudio.clip != audio) {
                PlayerAudio.clip = audio;
                PlayerAudio.Play();
            }
            else {
                if (!PlayerAudio.isPlaying) {
                    PlayerAudio.Play();
                }
            }
        }
    }

    //设置其它声音
    public void SetOtherSound(string Name) {
        if (GSystem.IsOpenSound) {
            AudioClip audio = LoadMusic.GetOtherSound(Name);
            if (OtherSound.clip == null || OtherSound.clip != audio) {
                OtherSound.clip = audio;
                OtherSound.Play();
            }
            else {
                if (!OtherSound.isPlaying) {
                    OtherSound.Play();
                }
            }
        }
    }

    /// <summary>
    /// The stop methods ignore the sound switch, so they still work if sound was turned off after
    /// playback began.
    /// </summary>
    public void StopOtherSound() {
        if (OtherSound.isPlaying) {
            OtherSound.Stop();
        }
    }


    /// <summary>
    /// Called every frame while the hero moves; the isPlaying check keeps the clip from restarting
    /// each frame.
    /// </summary>
    public void PlayMovAudio() {
        if (GSystem.IsOpenSound) {
            if (!MoveAudio.isPlaying) {
                MoveAudio.Play();
            }
        }
    }

    public void StopMoveAudio() {
        if (MoveAudio.isPlaying) {
            MoveAudio.Stop();
        }
    }

    //设置UI声音
    public void SetUIOverAudio() {
        // Play restarts the clip from the beginning on every call, so quick repeated calls cut the
        // previous playback short.
        if (GSystem.IsOpenSound) {
            UIOverAudio.Play();
        }
    }


    public void SetClickBtnAudio() {
        if (GSystem.IsOpenSound) {
            ClickBtnAudio.Play();
        }
    }

    /// <summary>
    /// Stops background, season and weather audio but leaves the event music channel alone.
    /// </summary>
    public void StopAudioMusic() {
        BGAudio.Stop();
        SeasonAudio.Stop();
        WeatherAudio.Stop();
    }

    /// <summary>
    /// Restarts the default "BG" music, which also stops event music, then requests the sound for
    /// the current weather.
    /// </summary>
    public void PlayAudioMusic() {
        SetBGAudio("BG");
        SetWeatherAudio(PlayerData.Me.GetWorldInfo().WeatherID);
    }

    /// <summary>
    /// weather_para is indexed by WeatherID minus 55, so WeatherID 57 reads slot 2. Random.Range(1,
    /// 10000) yields 1 to 9999, so a value of 2500 succeeds on rolls 1 to 2499.
    /// </summary>
    private bool IsPlayer(CSV.voice_def Vdef) {
        int weatherX = Vdef.weather_para[WorldInfo.WeatherID - 55];
        if (Random.Range(1, 10000) < weatherX) {
            return true;
        }
        return false;
    }
    
    public void InitWeatherSound() {
        // Destroy takes effect at the end of the frame, so the old items stay under
        // WeatherListTrans alongside the new ones until then.
        DeleteNoUsePanel.DeleteChild(WeatherListTrans);
        HeroInfo hero = PlayerData.Me.GetHero();
        CSV.instance_def idef = CSV.instance_def.Get(hero.MoveState.MapID);
        // A map with no definition leaves the list empty.
        if (idef != null) {
            int[] SoundID;
            // Season IDs 51, 52 and 53 pick spring, summer and autumn; any other ID picks winter.
            if (WorldInfo.SeasonID == 51) {
                SoundID = idef.spring;
            }
            else if (WorldInfo.SeasonID == 52) {
                SoundID = idef.summer;
            }
            else if (WorldInfo.SeasonID == 53) {
                SoundID = idef.autumn;
            }
            else {
                SoundID = idef.winter;
            }

            // Zero entries are skipped, so an array of {12, 0, 7} creates two items.
            for (int i = 0; i < SoundID.Length; i++) {
                if (SoundID[i] != 0) {
                    Transform item = Instantiate(WeatherItemTrans);
                    item.SetParent(WeatherListTrans);
                    item.gameObject.SetActive(true);
                    // Each clone is activated explicitly and then given its own sound ID.
                    item.GetComponent<WatherAudioPlay>().Init(SoundID[i]);
                }
            }
        }
    }




	void Update () {
	}
}

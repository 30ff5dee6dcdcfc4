/*
 * Static helpers that load audio clips by name from Unity Resources, each under a fixed sound
 * category folder. None of them caches the result, so each call performs a new load.
 */
using UnityEngine;

public class LoadMusic:MonoBehaviour {

    static public AudioClip GetBGAudio(string Name)
    {
        // The path is relative to a Resources folder and has no file extension. If no asset has
        // that path, Resources.Load returns null. If the asset is not an AudioClip, the as cast
        // also gives null.
        return Resources.Load("Sound/BG/" + Name, typeof(AudioClip)) as AudioClip;
    }
	
	static public AudioClip GetMonsterAudio(string Name)
    {
        return Resources.Load("Sound/Monster/" + Name, typeof(AudioClip)) as AudioClip;
    }

    static public AudioClip GetMonsterAtt(string Name)
    {
        // Attack and injury clips sit in subfolders of the monster folder. A name is looked up
        // only in the folder of the method that is called.
        return Resources.Load("Sound/Monster/Att/" + Name, typeof(AudioClip)) as AudioClip;
    }

    static public AudioClip GetMonsterInjure(string Name)
    {
        return Resources.Load("Sound/Monster/Injure/" + Name, typeof(AudioClip)) as AudioClip;
    }
	
	static public AudioClip GetPlayerAudio(string Name)
	{
         // Player clips follow the same pattern as the monster methods, with Att and Injure
         // subfolders used by the next two methods.
         return Resources.Load("Sound/Player/" + Name, typeof(AudioClip)) as AudioClip;
	}

    static public AudioClip GetPlayerAtt(string Name)
    {
        return Resources.Load("Sound/Player/Att/" + Name, typeof(AudioClip)) as AudioClip;
    }

    static public AudioClip GetPlayerInjure(string Name)
    {
        return Resources.Load("Sound/Player/Injure/" + Name, typeof(AudioClip)) as AudioClip;
    }

	static public AudioClip GetSeasonAudio(string Name)
	{
        return Resources.Load("Sound/Season/" + Name, typeof(AudioClip)) as AudioClip;
	}
	
	static public AudioClip GetUIAudio(string Name)
	{
         return Resources.Load("Sound/UI/" + Name, typeof(AudioClip)) as AudioClip;
	}
	
	static public AudioClip GetWeatherAudio(string Name)
	{
         return Resources.Load("Sound/Weather/" + Name, typeof(AudioClip)) as AudioClip;
	}

	public static AudioClip GetOtherSound(string Name)
	{
		// A name that contains slashes reaches deeper subfolders, because it is appended to the
		// prefix as is.
		return Resources.Load("Sound/OtherSound/" + Name, typeof(AudioClip)) as AudioClip;
	}

}

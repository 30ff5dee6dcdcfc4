/*
 * Plays the attached clip a fixed number of times once the time of day reaches a start window,
 * then keeps replaying it until the count runs out. It destroys its own object when the count is
 * spent or world time passes 14400.
 */
using UnityEngine;

public class BridAudioPlay : MonoBehaviour {

	private int PlayTimes;
	private long NextPlayTime;
	private bool IsLoop;
	private WorldBaseInfo WorldInfo;
	private AudioSource ThisAudio;
	private GameSystem GSystem;
	private bool IsPlay = true;
	private bool IsStart = false;

	// Use this for initialization
	public void Start () {
		GSystem = PlayerData.Me.GetGSystem();
		ThisAudio = transform.GetComponent<AudioSource>();
		// Seven plays in total; each started play counts down by one while IsLoop is false.
		PlayTimes = 7;
		// Start of the play window, in seconds into the day; plays begin only from 1200 to 1299.
		NextPlayTime = 1200;
	}
	
	// Update is called once per frame
	void Update () {
		if(TimeSchedule.Me.GetTimeIsRun())
		{

			if(WorldInfo == null)
			{
				WorldInfo = PlayerData.Me.GetWorldInfo();
			}
			
			if(long.Parse(WorldInfo.WorldTime) > 14400)
			{
				Destroy (this.gameObject);
			}


			if(ThisAudio.clip != null)	//判断音频源是否有音效
			{
				if(GSystem.IsOpenSound)
				{
					// The volume setting is stored as a string and is parsed again every frame.
					ThisAudio.volume = float.Parse(GSystem.SoundVolume);
					if(!ThisAudio.isPlaying)
					{
						if(PlayTimes <= 0)
						{
							Destroy(this.gameObject);
						}
						long time = (long.Parse(WorldInfo.WorldTime) % Constant.DAY_SECOND);	//当前时间
						// Once IsStart is set, the window no longer matters: each time the clip
						// ends it starts again at once.
						if( (time >= NextPlayTime && time - NextPlayTime< 100) || IsStart)  //播放间隔时间小于100秒
						{
							if(IsPlay)
							{
								ThisAudio.Play();
								IsStart = true;
								if(!IsLoop)
									PlayTimes -= 1;
							}

						}
						
					}
				}
				else{
					ThisAudio.Stop();
				}
			}
		}

	}
}

/*
 * Singleton that controls the in-game music AudioSource: play, stop, mute, volume and DOTween
 * fades. Every frame, Update compares the source's playback time with loopTime (13.7 seconds) and
 * calls switchtracks once that point is reached. The stored music setting from DataManager gates
 * two paths. setVolume applies the new volume only when that setting reads 0. resetTracks returns
 * early on 0, and otherwise fades out every entry in trackList whose volume is above zero over
 * fadeTime.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class MusicManager : MonoBehaviour
{
	public static MusicManager Ins;

	public AudioSource ingameAS;

	[Header("Tracks List A")]
	public List<AudioSource> trackListA;

	[Header("Tracks List B")]
	public List<AudioSource> trackListB;

	private List<AudioSource> trackList = new List<AudioSource>();

	private float fadeTime = 0.6f;
	private float loopTime = 13.7f;

	private void Update()
	{
		if (ingameAS.time >= loopTime)
		{
			switchtracks();
		}
	}

	private void Awake()
	{
		Ins = this;
	}

	public void playIngameMusic()
	{
		ingameAS.Play ();
	}

	public void switchtracks()
	{
	}

	public void stopIngameMusic()
	{
		ingameAS.Stop ();
	}

	public void setMute(bool _mute)
	{
		ingameAS.mute = _mute;
	}

	public void setVolume(float _vol)
	{
		if (DataManager.Ins.getIntValue(DataManager.KEY_MUSIC) == 0)
		{
			ingameAS.volume = _vol;
		}
	}

	public void fadeVolumeOff()
	{
		ingameAS.DOFade (0f, 0.6f);
	}

	public void fadeVolumeOn()
	{
		ingameAS.DOFade (1f, 0.3f);
	}

	public void addTrack(int _base)
	{
	}

	public void resetTracks()
	{
		if (DataManager.Ins.getIntValue(DataManager.KEY_MUSIC) == 0){
			return;
		}

		for (int i = 0; i < trackList.Count; i++) 
		{
			if (trackList[i].volume > 0)
			{
				trackFadeOut (trackList [i]);
			}
		}

	}

	public void trackFadeOut(AudioSource _as)
	{
		_as.DOFade (0f, fadeTime);
	}

	public void trackFadeIn(AudioSource _as)
	{
		_as.DOFade (1f, fadeTime);
	}

}

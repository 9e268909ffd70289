/*
 * Plays clips from audio_clip on the required AudioSource; indices 0 and 1 first apply
 * audio_pitch, audio_volume and a pan level of 0. Check_AudioPlay can be called repeatedly: it
 * switches only when the requested clip's name differs from the current one, otherwise stopping or
 * restarting playback by flag.
 */
using UnityEngine;
using System;

[Serializable]
[RequireComponent(typeof(AudioSource))]
public class PlayerSound : MonoBehaviour {
	public AudioClip[] audio_clip;
	public float audio_volume = 1.0f;
	public float audio_pitch =  1.0f;
	
	// Use this for initialization
	public virtual void Start () {
		
	}
	
	public virtual void SetAudioPlay(int num, bool loop) {
		if( num == 0 ){
			audio.pitch    = audio_pitch ;
			audio.volume   =  audio_volume  ;
			audio.panLevel =  0 ;
			
		}else if( num == 1 ){
			audio.pitch = audio_pitch ;
			audio.volume= audio_volume ;
			audio.panLevel = 0 ;
		}
		// An index past the end of audio_clip leaves playback unchanged.
		if( audio_clip.Length >= num+1 )
			AudioPlay(audio_clip[num], loop);
	}	
		
	public virtual void AudioPlay(AudioClip clip, bool loop) {
		audio.clip = clip;
		audio.loop = loop;
        audio.Play();
    }

    public virtual void AudioStop() {
        audio.Stop();
    }
    
    public virtual void Check_AudioPlay(int num, bool loop, bool flag) {
    	if( audio.clip != null && audio.clip.name != audio_clip[num].name ){
    		SetAudioPlay(num, loop);
    	}else{
	    	// Same clip, or nothing loaded yet: flag false stops it, flag true restarts it only if
	    	// it has stopped.
	    	if( flag == false ){
	    		audio.Stop();
	    	}
	    	else{
	    		if( audio.isPlaying == false )
		    		SetAudioPlay(num, loop);
	    	}
	    }
    }
    
    public virtual void Main() {
    }
}

/*
 * Plays music and effects from four sources; main and win music each stop the other, and a hit
 * sets its volume before playing.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {
	public AudioSource mainMusic;
	public AudioSource winMusic;
	public AudioSource deathSFX;
	public AudioSource hitSFX;

	public void PlayMainMusic(){
		winMusic.Stop();
		mainMusic.Play();
	}

	public void PlayWinMusic(){
		mainMusic.Stop();
		winMusic.Play();
	}

	public void PlayDeathSFX(){
		deathSFX.Play();
	}

	public void PlayHitSFX(float volume){
		hitSFX.volume = volume;
		hitSFX.Play();
	}
}

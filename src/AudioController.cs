/*
 * Plays one AudioSource per AudioType, using the enum value as the array index. Music and sound
 * effects are gated separately by GameData flags. pause and resume work as a pair through
 * isCurrentPlaying, and stopAll resets every source along with the play-state flags.
 */
using UnityEngine;

public enum AudioType{
	Menu,
	Button_Press,
	BattleScene,
	PassengerPlaneEngine,
	BattleFlyUp,
	PassengerFlyUp,
	Warning,
	
	LackOfOil,
	SuccessLand,
	PassRing,
	Complete,
	PlaneDestroy,
	Fail,
	Shoot,
	AddSpeed,
	MaxSpeed,
	Thunder,
	ScreenShot,
	PlaneCrash,
	Whirlwind,
	Get,
	GetCoin
}

public class AudioController : MonoInstance<AudioController> {
		/// <summary>
		/// Matches the 22 AudioType members; the three arrays below are all indexed by enum value.
		/// </summary>
		public const int AudioCount = 22;

		public bool isPlayFlyUp = false;
		public bool isPlayEngine = false;
		public bool isPlayBattleScene = false;
		public AudioSource[] audioSources = new AudioSource[AudioCount];
		private bool[] isCurrentPlaying = new bool[AudioCount];
		public bool hasPlayAddSpeed = false;
		public bool isPlayMaxSpeed = false;

		/// <summary>
		/// Only Menu counts as music; every other entry follows the sound setting.
		/// </summary>
		public static bool[] isMusicList = new bool[AudioCount]
		{
				true,
				false,
				false,
				false,
				false,
				false,
				false,

				false,
				false,
				false,
				false,
				false,
				false,
				false,
				false,
				false,
				false,
				false,
				false,
				false,
				false,
				false
		};


		public void pause ()
		{
				for (int i = 0; i < audioSources.Length; i++) {
						if (audioSources[i] != null) {
								// Button_Press, Get and GetCoin keep playing through a pause. They are
								// marked as not paused, so resume leaves them alone.
								if (audioSources[i].isPlaying && i != (int)AudioType.Button_Press && i != (int)AudioType.Get && i != (int)AudioType.GetCoin) {
										audioSources[i].Pause ();
										isCurrentPlaying[i] = true;
								} else {
										isCurrentPlaying[i] = false;
								}
						}
				}
		}
		
		public void play (AudioType audioType){
				// AddSpeed and MaxSpeed are never played through this method.
				if(audioType == AudioType.AddSpeed || audioType == AudioType.MaxSpeed){
						return;
				}
				
				int index = (int)audioType;
				// Out-of-range values, or slots with no source assigned, are silently ignored.
				if (index < 0 || index >= audioSources.Length) {
						return;
				}
				bool isGuide = true;
				AudioSource audioToPlay = audioSources [index];
				bool isMusic = isMusicList [index];
				
				if (isGuide) {
						if (audioToPlay != null) {
								if (isMusic) {
										if (GameData.isMusic) {
												audioToPlay.Play();
										}
								} else {
										if (GameData.isSound) {
												audioToPlay.Play();
										}
								}
						}
				}
		}
		
		public void reset (){
				stopAll();
		}
	
		public void resume ()
		{
				// Clears the speed-cue flags so those cues can trigger again after the pause.
				hasPlayAddSpeed = false;
				isPlayMaxSpeed = false;
				for (int i = 0; i < audioSources.Length; i++) {
						if (audioSources[i] != null && isCurrentPlaying[i]) {
								audioSources[i].Play ();
						}
				}
		}
		
		public void stop (AudioType audioType){
				int index = (int)audioType;
				if (index < 0 || index >= audioSources.Length) {
						return;
				}
				AudioSource audioToStop = audioSources [index];
				if (audioToStop != null) {
						audioToStop.Stop ();
				}
				
		}
		
		public void stopAll ()
		{
				isPlayEngine = false;
				isPlayFlyUp = false;
				isPlayBattleScene = false;
				hasPlayAddSpeed = false;
				isPlayMaxSpeed = false;
				for (int i = 0; i < audioSources.Length; i++) {
						if (audioSources[i] != null) {
								audioSources[i].Stop ();
						}
				}
		}
}

/*
 * Runs a timed LeftShift meter: while SniperView is Aimed, holding LeftShift fills progress toward
 * breadTime seconds and loops a heartbeat sound, and releasing, losing aim or filling it switches
 * to draining until Ready. The static state is shared, and SniperView reads it to stop scope sway
 * while Keeping.
 */
using UnityEngine;

public class KeepBread : MonoBehaviour {

	public int breadTime = 5;
	private float progress = 0f;
	private Vector2 size;
	private Vector2 pos;
	public Texture2D progressBarEmpty;
	public Texture2D progressBarFull;
	public static KeepBreadState state = KeepBreadState.Ready;
	public AudioSource heartAudioSource;
	
	void Start () {
		size = new Vector2 (100, 20);
		// Sits two bar sizes in from the bottom-right corner, so on 1920x1080 the 100x20 bar
		// starts at 1720, 1040; the screen size is read only once, here.
		pos = new Vector2 (Screen.width-size.x*2, Screen.height-size.y*2);

	}
	
	// Update is called once per frame
	void Update () {
		if(SniperView.aimState==AimState.Aimed){
			if(Input.GetKey(KeyCode.LeftShift)){
				if(state==KeepBreadState.Ready){
					state=KeepBreadState.Keeping;
				}
				if(state==KeepBreadState.Keeping){
					KeepingBread();
				}
			}else{
				if(state==KeepBreadState.Keeping){
					state=KeepBreadState.Charging;
				}
			}
			
		}else{
			if(state==KeepBreadState.Keeping){
				state=KeepBreadState.Charging;
			}
		}
		if(state==KeepBreadState.Charging){
			ChargingBread();
		}
	}
	
	void KeepingBread(){
		if(progress<breadTime){
			progress+=Time.deltaTime;
			playHeartBeat();
		}else{
			state=KeepBreadState.Charging;
		}
	}
	void ChargingBread(){
		if(progress>0){
			// Drains at 0.7 per second, so a full 5-second meter takes about 7.1 seconds to reach
			// Ready, and Shift has no effect until then.
			progress-= Time.deltaTime * 0.7f;
			stopHeartBeat();
		}else{
			state=KeepBreadState.Ready;
		}
	}
	void playHeartBeat(){
		if(!heartAudioSource.isPlaying){
			heartAudioSource.Play();
		}
	}
	void stopHeartBeat(){
		if(heartAudioSource.isPlaying){
			heartAudioSource.Stop();		
		}
	}
	void OnGUI(){
		
		if(state!=KeepBreadState.Ready){
			GUI.DrawTexture(new Rect(pos.x,pos.y,size.x,size.y), progressBarEmpty);
			GUI.DrawTexture(new Rect(pos.x,pos.y,size.x*(progress/breadTime),size.y), progressBarFull);
		}
	}
}

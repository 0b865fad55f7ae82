/*
 * While playing, turns a touch below the top 30 percent of the screen into a lane choice. On a
 * 1080-wide screen, x up to 360 gives -1, up to 720 gives 0, and beyond that gives 1.
 */
using UnityEngine;

public class figerEvent : MonoBehaviour {

	public playerScript playerTranform ;
	private GameState leftState, rightState;
	

	void OnFingerDown(FingerDownEvent  e) {
		if (GameManager._intance.gameState == GameControlState.PLAYING) {
			if ( e.Position.y < Screen.height * 0.7f) {

				if (e.Position.x <= Screen.width/3){
					playerTranform.controlPostion(-1);
				}else if ( e.Position.x > Screen.width/3 && e.Position.x <= Screen.width - Screen.width/3 ){
							playerTranform.controlPostion(0);
				}else
						playerTranform.controlPostion(1);
			}
		}
	}
}

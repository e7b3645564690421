/*
 * Controls the arrive-at-goal button and the shadow behind it. It shows them, picks the help
 * sprite or the drop sprite by playing method, and on a click reports the arrival for the current
 * collider. Update moves the panel from two flags: startBack slides it up to hidePos and startDrop
 * slides it down to showPos, and each move ends by snapping to its target.
 */
using UnityEngine;

public class UIarriveGoalBtCtrl : MonoBehaviour {
	
	public Vector3 hidePos;
	public Vector3 showPos;	
	public Vector3 btShowPosInSecondVision;
	public Vector3 btShowPosInForthVision;
	
	public GameObject arriveGoal;
	public GameObject bottom;
	public float moveSpeed;
	
	private bool startBack;
	private bool startDrop;
	
	private string drop="button_drop";
	private string savePerson="button_help";
	
	// Use this for initialization
	void Awake () {
		// Registers ClickEvent on the button object itself, not on this panel.
		UIEvent.AddClickEvent(arriveGoal, ClickEvent);	
	}

	public void endBackUp(){
		startBack = false;
	}
	
	public void endDropDown(){
		startDrop = false;
	}
	//点击之后关闭按钮
	public void hideArriveGoalBt(){
		arriveGoal.gameObject.SetActiveRecursively(false);
	}
	
	//点击之后关闭后面的阴影
	public void hideBottom(){
		bottom.gameObject.SetActiveRecursively(false);
	}
	
	public void loader(){
		if(PlayingMethod.method == PlayingMethod.Method.PassengerSavePerson){
			arriveGoal.GetComponent<UISprite>().spriteName = savePerson;
		}
		else{
			arriveGoal.GetComponent<UISprite>().spriteName = drop;
		}
	}
	
	public void reset(){
		hideBottom();
		hideArriveGoalBt();
	}
	
	public void setBtPos(int switchVision){
		
	}
	//显示到达目的地的按钮
	public void showArriveGoalBt(){
		arriveGoal.gameObject.SetActiveRecursively(true);
		
		if(PlayingMethod.method == PlayingMethod.Method.PassengerSavePerson){
			arriveGoal.GetComponent<UISprite>().spriteName = savePerson;
		}
		else{
			arriveGoal.GetComponent<UISprite>().spriteName = drop;
		}
	}
	
	//显示后面的阴影
	public void showBottom(){
		bottom.gameObject.SetActiveRecursively(true);
	}
	
	void Start(){
		transform.position = hidePos;
	}
	
	public void startBackUp(){
		startBack = true;
	}
	
	public void startDropDown(){
		startDrop = true;
	}
	
	public void ClickEvent(GameObject btn){
		PassengerPlaneBodyCollider.instance.arriveGoal(PassengerPlaneBodyCollider.instance.currentCollider);
		// In the fourth vision the panel slides up and hides the button and shadow once it reaches
		// hidePos; otherwise both are hidden at once.
		if(GameManager.instance.mainCamera.switchVision == 4){
			startBackUp();
		}
		else{
			hideArriveGoalBt();
			hideBottom();
		}
		
		GameManager.instance.uiCtrl.uiplayPassenger.canArriveGoalBtShow = false;
	}
	
	
	// Update is called once per frame
	void Update () {
		// startBack is checked first, so if both flags are set the panel rises and the drop waits
		// until the rise ends.
		if(startBack){
			transform.position += Vector3.up*Time.deltaTime*moveSpeed;
			if(transform.position.y >= hidePos.y){
				transform.position = hidePos;
				hideBottom();
				hideArriveGoalBt();
				endBackUp();
			}
		}
		else if(startDrop){
			transform.position -= Vector3.up*Time.deltaTime*moveSpeed;
			if(transform.position.y <= showPos.y){
				transform.position = showPos;
				endDropDown();
			}
		}
	}
}

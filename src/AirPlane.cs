/*
 * Base flight model for a player plane. Input setters (setLeft, setRight, setUp, setDown) write
 * direct_control, and the Cancle* methods clear it. Each frame NormalControl turns that input into
 * roll, pitch and yaw on myTransform, updates speed, and moves the plane along its forward axis.
 * SetShadow projects a ground shadow and can switch the plane into will-landing mode, which adds a
 * sinking step and lowers the wheels. bounderJudge, the sea-height check and OnPlaneDestroy end
 * the flight. Init does not assign myTransform, so it must be set before any of these methods run.
 */
using UnityEngine;

public class AirPlane : MonoBehaviour {
		public Vector2 direct_control = Vector2.zero;

		/// <summary>
		/// Limit on the absolute value of each world axis; bounderJudge destroys the plane beyond
		/// it.
		/// </summary>
		public const float maxCoordinate = 1000000f;
		public float fly_speed;
		public float minUpSpeed;
		public float maxFlySpeed;
		public float minFlyspeed;
		public float stopSpeed;
		public float addspeed;
		public float wantedAnglez;
		public float maxAnglez;
		public float maxupAngle;
		public float wantedUpAngle;
		public float rotate_speed;
		public float rotate_back_speed;
		public float turn_speed;
		public float plane_height;
		/// <summary>
		/// Speed lost per second while rolling on the runway without throttle; see
		/// SetDragOnLanding.
		/// </summary>
		protected float drag = 10.0f;
		public bool isOnRunway = true;
		public bool isAdd_speed = false;
		public bool isLanding = false;
		public bool isWill_landing = false;
		protected bool isInScreen = true;
		public MainCameraSmoothFollow main_camera;
		public BattlePlaneCamera battleCamera;
		public float seaHeight;
		public bool isTurn = false;
		public bool isRight = false;
		public bool isLeft = false;
		protected Vector3 current_angle = Vector3.zero;
		public Vector3 deltaMove;
		public float up_speed;
		public Vector3 originPos;
		public Vector3 originAngle;
		public float oldPosy;
		public bool isTurnDown = false;
		public bool isSuccess = false;
		/// <summary>
		/// Fixed pitch and roll held by controlAfterSuccess; the yaw is taken from the plane.
		/// </summary>
		protected Vector3 successAngle = new Vector3(340, 0, 345);
		private float successShowTime = 2f;
		public float wantedUpAngleLerpSpeed;
		public float maxHeight;
		public float flyDistance = 0;

		public Transform planeWheel;

		public float deltaAngley = 0;

		public LayerMask layer;
		public RaycastHit hit;
		public GameObject shadow;
		public float shadowVisionDis = 200f;
		private float hasShowSuccessTime;
		public bool isRestart = false;
		public bool isCollectStar = false;
		public bool isUseOil = false;
		public bool isUseFirstView = false;

		public GameObject TrailObj;
		public GameObject Flyeffect;
		/// <summary>
		/// One flag per airport slot; Init clears all 13.
		/// </summary>
		public bool[] getAirport = new bool[13];

		protected bool isFly;
		protected bool isGood_attitude;

		protected Transform myTransform;
		protected float next_anglex;
		protected float next_angley;
		protected float next_anglez;
		protected float origin_height;
		protected Vector3 originScale;
		protected float posx;
		protected float posy;
		protected float posz;
		protected float leftRightRatio;

		/// <summary>
		/// Checks each axis separately, so leaving the box on any one axis counts. The gameOver
		/// guard stops OnPlaneDestroy from running again once the game has ended.
		/// </summary>
		protected void bounderJudge() {
				if (
					Mathf.Abs (myTransform.position.x) > maxCoordinate
					|| Mathf.Abs (myTransform.position.y) > maxCoordinate
					|| Mathf.Abs (myTransform.position.z) > maxCoordinate) {
						if(!GameManager.gameOver){
								OnPlaneDestroy ();
						}
						
				}
		}

		public void CancleLanding () {
				isLanding = false;
		}

		public void CancleLeftRight () {
				direct_control.x = 0;
		}

		public void CancleUpDown () {
				direct_control.y = 0;
		}

		public void CancleWillLanding () {
				isWill_landing = false;
		}

		/// <summary>
		/// Runs once the flight has succeeded. It keeps the plane at successAngle and flying at
		/// maxFlySpeed until successShowTime seconds have added up. It then calls tempComplete once
		/// and clears isInScreen, which stops every later call. It uses Time.deltaTime, not
		/// GameManager.deltaTime.
		/// </summary>
		protected void controlAfterSuccess () {
				if (isInScreen) {
						hasShowSuccessTime += Time.deltaTime;
						if (isInScreen && hasShowSuccessTime > successShowTime) {
								isInScreen = false;
								hasShowSuccessTime = 0;
								GameManager.instance.tempComplete ();
						}
						myTransform.eulerAngles = new Vector3 (successAngle.x, myTransform.eulerAngles.y, successAngle.z);
						fly_speed = maxFlySpeed;
						myTransform.position += fly_speed * Time.deltaTime * myTransform.forward;
				}
		}

		/// <summary>
		/// Records the start position and height above seaHeight and resets the success timer;
		/// shadow must not be null here.
		/// </summary>
		public virtual void Init () {
				for (int i = 0; i < 13; i++) {
						getAirport[i] = false;
				}
				posx = transform.position.x;
				posy = transform.position.y;
				posz = transform.position.z;
				origin_height = transform.position.y;
				plane_height = transform.position.y - seaHeight;
				isInScreen = true;
				hasShowSuccessTime = 0f;
				shadow.gameObject.active = true;
		}

		/// <summary>
		/// Tolerance comparison used for speeds and angles, since exact float equality rarely holds
		/// after lerping.
		/// </summary>
		public bool isFloatEquel (float a, float b) {
				return Mathf.Abs (a - b) < 0.0001f;
		}

		/// <summary>
		/// The input must be exactly -1, 0 or 1; any other value leaves roll and yaw untouched for
		/// the frame.
		/// </summary>
		public void leftAndRightControl () {
				if (direct_control.x == -1) {
						// 此时按了左方向按钮
						if (!isTurn || !isLeft) {
								// 减小飞机Z
								isTurn = true;
								isLeft = true;
						}
						if (isRight) {
								isRight = false;
						}

						TurnLeft ();
						UpdateAngley ();
				} else if (direct_control.x == 1) {
						// 此时按了右方向按钮
						if (!isTurn || !isRight) {
								// 增大飞机的Z
								isTurn = true;
								isRight = true;
						}
						if (isLeft) {
								isLeft = false;
						}

						TurnRight ();
						UpdateAngley ();
				} else if (direct_control.x == 0) {
						if (isLeft || isRight) {
								isLeft = false;
								isRight = false;
						}
						if (isTurn) {
								TurnBackFromLeftRight ();
								UpdateAngley ();

								// eulerAngles.z is reported in 0..360, so a small right roll such
								// as 359.995 is folded to 0.005 before the threshold test.
								float deltaAnglez = myTransform.eulerAngles.z;
								if (deltaAnglez > 270) {
										deltaAnglez = 360 - deltaAnglez;
								}
								// Once the roll is within 0.01 degrees it is snapped to exactly 0
								// and isTurn is cleared, so this return path stops running.
								if (Mathf.Abs (deltaAnglez) < 0.01f) {
										myTransform.eulerAngles = new Vector3 (myTransform.eulerAngles.x, myTransform.eulerAngles.y, 0);
										isTurn = false;
								}

						}
				}
		}

		/// <summary>
		/// Order matters. Attitude is set first, then plane_height, then the landing sink and
		/// runway drag, then speed, and the move comes last. The sea check does not return, so the
		/// rest of the frame still runs after OnPlaneDestroy.
		/// </summary>
		protected virtual void NormalControl () {
				if (transform.position.y <= seaHeight) {
						OnPlaneDestroy ();
				}
				leftAndRightControl ();
				//上下控制
				if (direct_control.y == 1) {
						TurnUp ();
				} else if (direct_control.y == -1) {
						TurnDown ();
				} else if (direct_control.y == 0) {
						if (!isFloatEquel (myTransform.eulerAngles.x, 0)) {
								TurnBackFromUpDown ();
						}
				}

				//更新飞机高度
				plane_height = myTransform.position.y - seaHeight;

				if (isWill_landing) {
						SetGravityOnWillLanding ();
				}
				// isAdd_speed is set by the previous SpeedControl call, so drag only applies while
				// the throttle target is not above the current speed.
				if (isOnRunway == true && !isAdd_speed) {
						SetDragOnLanding ();
				}
				SpeedControl ();

				// GameManager.deltaTime drives all motion here, so the plane pauses whenever that
				// value stops.
				deltaMove = myTransform.forward * fly_speed * GameManager.deltaTime;
				if (isOnRunway) {
						// On the runway, vertical motion is kept only when speed exceeds
						// minUpSpeed and eulerAngles.x is at least 5. A nose-up pitch from TurnUp
						// reads as a value near 360, so it passes.
						if (fly_speed <= this.minUpSpeed || transform.eulerAngles.x < 5) {
								deltaMove = new Vector3 (deltaMove.x, 0, deltaMove.z);
						}
				}

				myTransform.position += deltaMove;
		}

		/// <summary>
		/// Hides the shadow in every case; sound, deactivation, Complete(3f) and the explosion
		/// effects run only if the game is not already over.
		/// </summary>
		public virtual void OnPlaneDestroy () {
				if (shadow != null) {
						shadow.gameObject.SetActive (false);
				}

				if(!GameManager.gameOver){
						if (MonoInstance<AudioController>.instance != null) {
						MonoInstance<AudioController>.instance.stopAll ();
						MonoInstance<AudioController>.instance.play (AudioType.PlaneDestroy);
				}

				// 飞机Inactive
				this.gameObject.SetActiveRecursively (false);
				GameManager.instance.Complete (3f);
				if (FXManager.instance != null) {
						FXManager.instance.play (FXManager.ParticleType.Explode, transform.position);
						FXManager.instance.play (FXManager.ParticleType.Smoke, transform.position);
				}
				}
		}

		/// <summary>
		/// The setters store the current angles in next_angle*, so the turn methods start from the
		/// present attitude.
		/// </summary>
		public void setDown () {
				direct_control.y = -1;
				next_anglex = transform.eulerAngles.x;
				next_angley = transform.eulerAngles.y;
				next_anglez = transform.eulerAngles.z;
		}

		/// <summary>
		/// Slows by drag per second and snaps to 0 at or below stopSpeed. The call after the speed
		/// reaches 0 then cancels landing. For example, with drag 10 and a delta of 0.02 the plane
		/// loses 0.2 per frame.
		/// </summary>
		protected virtual void SetDragOnLanding () {
				if (fly_speed != 0) {
						fly_speed -= drag * GameManager.deltaTime;
						if (fly_speed <= this.stopSpeed) {
								fly_speed = 0;
						}
				} else if (isFloatEquel (fly_speed, 0)) {
						CancleLanding ();
				}
		}

		public void setExitRunway () {
				isOnRunway = false;
		}

		/// <summary>
		/// Sinks at a constant 0.5 * g * delta, which is 5 units per second with g = 10, not an
		/// accelerating fall.
		/// </summary>
		protected virtual void SetGravityOnWillLanding () {
				float g = 10;

				posx = myTransform.position.x;
				posy = myTransform.position.y - 0.5f * g * GameManager.deltaTime;
				posz = myTransform.position.z;
				myTransform.position = new Vector3 (posx, posy, posz);
		}

		public void setLanding () {
				isLanding = true;
		}

		public void setLandingMomment () {
				main_camera.setLandingMomment ();
		}

		public void setLeft () {
				direct_control.x = -1;
				next_anglex = transform.eulerAngles.x;
				next_angley = transform.eulerAngles.y;
				next_anglez = transform.eulerAngles.z;
		}

		public void setOnRunway () {
				isOnRunway = true;
		}

		public void setRight () {
				direct_control.x = 1;
				next_anglex = transform.eulerAngles.x;
				next_angley = transform.eulerAngles.y;
				next_anglez = transform.eulerAngles.z;
		}

		/// <summary>
		/// There are three cases. In the ring-passing battle mode the shadow is always hidden.
		/// After game over it is hidden unless the mode is one of the three landing modes.
		/// Otherwise it is shown only while the plane is at or below 1000 in height.
		/// </summary>
		public void SetShadow () {
			
				if (PlayingMethod.method == PlayingMethod.Method.BattlePassRing) {
						if (shadow.gameObject.active) {
								shadow.gameObject.active = false;
						}
				} else if (GameManager.gameOver) {
				if(PlayingMethod.method != PlayingMethod.Method.BattleFlyingLand 
				   && PlayingMethod.method != PlayingMethod.Method.PassengerFlyingLand
				   && PlayingMethod.method != PlayingMethod.Method.PassengerForceLanding){
						if (shadow.gameObject.active) {
								shadow.gameObject.active = false;
						}
				}
		} else {
						if (myTransform.position.y <= 1000) {
								if (!shadow.gameObject.active) {
										shadow.gameObject.active = true;
								}
								// The ray starts 10 units above the plane, so ground just under it
								// is still found, and it reaches shadowVisionDis along layer.
								if (Physics.Raycast (myTransform.position + Vector3.up * 10, -Vector3.up, out hit, shadowVisionDis, layer)) {
										shadow.transform.position = hit.point + Vector3.up * 0.1f;
										// Being within 200 units of the ground hit while off the
										// runway switches the plane into will-landing mode.
										if (Vector3.Distance (myTransform.position, hit.point) <= 200f && !isOnRunway) {
												setWillLanding ();
										}
								} else {
										// When no ground is hit, the shadow rests just above the
										// sea surface.
										shadow.transform.position = new Vector3 (myTransform.position.x, seaHeight + 0.5f, myTransform.position.z);

								}
								shadow.transform.eulerAngles = new Vector3 (0, myTransform.eulerAngles.y, 0);

								// 0.0174 roughly converts degrees to radians, so the shadow
								// narrows with roll and pitch. A 60 degree roll gives an X scale
								// of about 0.5.
								float shadowScaleX = Mathf.Abs (Mathf.Cos (myTransform.eulerAngles.z * 0.0174f));
								float shadowScaleZ = Mathf.Abs (Mathf.Cos (myTransform.eulerAngles.x * 0.0174f));

								shadow.transform.localScale = new Vector3 (shadowScaleX, 1f, shadowScaleZ);
						} else if (shadow.gameObject.active) {
								shadow.gameObject.active = false;
						}
				}
		}

		public void setUp () {
				direct_control.y = 1;
				next_anglex = transform.eulerAngles.x;
				next_angley = transform.eulerAngles.y;
				next_anglez = transform.eulerAngles.z;
		}

		public void setWillLanding () {
				isWill_landing = true;
		}

		/// <summary>
		/// The target is maxFlySpeed scaled by the throttle ratio, floored at minFlyspeed while
		/// airborne. For example, a max of 100 at ratio 0.5 gives 50, but airborne with minFlyspeed
		/// 60 the target becomes 60. Speed then moves by addspeed per second and is clamped so it
		/// never overshoots the target.
		/// </summary>
		protected virtual void SpeedControl () {
				float realMaxFlySpeed = maxFlySpeed * SpeedPushBt.speedRatio;
				if (!isOnRunway && realMaxFlySpeed < minFlyspeed) {
						realMaxFlySpeed = minFlyspeed;
				}
				if (fly_speed < realMaxFlySpeed) {
						// isAdd_speed stays true while accelerating, which keeps SetDragOnLanding
						// from also slowing the plane on the runway.
						isAdd_speed = true;
						fly_speed += addspeed * GameManager.deltaTime;
						if (fly_speed > realMaxFlySpeed) {
								fly_speed = realMaxFlySpeed;
								isAdd_speed = false;
						}
				} else if (fly_speed > realMaxFlySpeed) {
						isAdd_speed = false;
						fly_speed -= addspeed * GameManager.deltaTime;
						if (fly_speed < realMaxFlySpeed) {
								fly_speed = realMaxFlySpeed;
						}
				}
		}

		protected virtual void TurnBackFromLeftRight () {
				// LerpAngle takes the short way across 0/360, so a roll of 350 eases toward 360
				// rather than sweeping back through 180.
				next_anglez = Mathf.LerpAngle (myTransform.eulerAngles.z, 0, rotate_back_speed * GameManager.deltaTime);
				next_anglex = myTransform.eulerAngles.x;
				next_angley = myTransform.eulerAngles.y;
				myTransform.eulerAngles = new Vector3 (next_anglex, next_angley, next_anglez);
		}

		protected virtual void TurnBackFromUpDown () {
				// Passenger tasks force the level-off rate: fast on the runway, slow in the air.
				if(TaskData.isPassengerTask){
						if (isOnRunway) {
								up_speed = 10f;
						} else {
								up_speed = 0.5f;
				}
		}
				next_angley = myTransform.eulerAngles.y;
				next_anglez = myTransform.eulerAngles.z;
				// 飞机往下减小
				next_anglex = Mathf.LerpAngle (myTransform.eulerAngles.x, 0, up_speed * GameManager.deltaTime);
				myTransform.eulerAngles = new Vector3 (next_anglex, next_angley, next_anglez);
		}

		protected virtual void TurnDown () {
				if(TaskData.isPassengerTask){
					up_speed = 0.5f;
				}

			float up_down_ratio;
			// Either the gravity control or the joystick supplies the vertical input ratio,
			// depending on GameData.isGravityContrl.
			if (GameData.isGravityContrl) {
				up_down_ratio = GravityCtrlButton.ratioy;
			} else {
				up_down_ratio = JoyStickCtrlBt.ratioy;
			}
				next_angley = myTransform.eulerAngles.y;
				next_anglez = myTransform.eulerAngles.z;

				if (fly_speed >= this.minUpSpeed || !isOnRunway) {
						// 需要控制角度的范围
						wantedUpAngle = up_down_ratio * maxupAngle;
						next_anglex = Mathf.LerpAngle (myTransform.eulerAngles.x, wantedUpAngle, up_speed * GameManager.deltaTime);
						myTransform.eulerAngles = new Vector3 (next_anglex, next_angley, next_anglez);
				} else if (fly_speed >= this.minUpSpeed) {
						// 提前Reset
						GameManager.instance.uiCtrl.Reset ();
						OnPlaneDestroy ();
				}

		}

		protected virtual void TurnLeft () {
				// Roll input is ignored while the plane is stopped. On the runway next_anglez is
				// not recomputed, so the roll written back is the value last stored, for example
				// by setLeft.
				if (fly_speed != 0) {
						if (GameData.isGravityContrl) {
								wantedAnglez = GravityCtrlButton.ratiox * maxAnglez;
						} else {
								wantedAnglez = JoyStickCtrlBt.ratiox * maxAnglez;
						}
						next_anglex = myTransform.eulerAngles.x;
						if (!isOnRunway) {
								next_anglez = Mathf.LerpAngle (myTransform.eulerAngles.z, wantedAnglez, rotate_speed * GameManager.deltaTime);
						}
						myTransform.eulerAngles = new Vector3 (next_anglex, myTransform.eulerAngles.y, next_anglez);
				}
		}

		protected virtual void TurnRight () {
				if (fly_speed != 0) {
						if (GameData.isGravityContrl) {
								wantedAnglez = GravityCtrlButton.ratiox * maxAnglez;
						} else {
								wantedAnglez = JoyStickCtrlBt.ratiox * maxAnglez;
						}
						next_anglex = myTransform.eulerAngles.x;
						if (!isOnRunway) {
								// Mirrors TurnLeft but eases toward the negated target roll.
								next_anglez = Mathf.LerpAngle (myTransform.eulerAngles.z, -wantedAnglez, rotate_speed * GameManager.deltaTime);
						}
						myTransform.eulerAngles = new Vector3 (next_anglex, myTransform.eulerAngles.y, next_anglez);
				}
		}

		/// <summary>
		/// Pulling up cancels landing, and when airborne it also cancels will-landing, so the sink
		/// and lowered wheels stop.
		/// </summary>
		protected virtual void TurnUp () {
				if(TaskData.isPassengerTask){
						up_speed = 0.5f;
				}
				CancleLanding ();
				if (!isOnRunway) {
						CancleWillLanding ();
				}

				float up_down_ratio;
				if (GameData.isGravityContrl) {
					up_down_ratio = GravityCtrlButton.ratioy;
				} else {
					up_down_ratio = JoyStickCtrlBt.ratioy;
				}
				
				
				next_angley = myTransform.eulerAngles.y;
				next_anglez = myTransform.eulerAngles.z;
				if (isOnRunway && fly_speed > minFlyspeed) {
						if (!isFly) {
								isFly = true;
						}
				}

				if (fly_speed >= this.minUpSpeed || !isOnRunway) {
						// At or above maxHeight the pitch eases back to level instead of climbing,
						// which caps altitude.
						if (plane_height < maxHeight) {
								// 需要控制角度的范围
								wantedUpAngle = up_down_ratio * maxupAngle;
								next_anglex = Mathf.LerpAngle (myTransform.eulerAngles.x, -wantedUpAngle, up_speed * GameManager.deltaTime);
								myTransform.eulerAngles = new Vector3 (next_anglex, next_angley, next_anglez);
						} else {
								//超出高度限制
								wantedUpAngle = 0;
								next_anglex = Mathf.LerpAngle (myTransform.eulerAngles.x, wantedUpAngle, up_speed * GameManager.deltaTime);
								myTransform.eulerAngles = new Vector3 (next_anglex, next_angley, next_anglez);
						}
				} else {
						// On the runway below minUpSpeed the nose is eased level, so the plane
						// cannot rotate before reaching speed.
						wantedUpAngle = 0;
						next_anglex = Mathf.LerpAngle (myTransform.eulerAngles.x, wantedUpAngle, up_speed * GameManager.deltaTime);
						myTransform.eulerAngles = new Vector3 (next_anglex, next_angley, next_anglez);
				}
		}

		/// <summary>
		/// Yaw changes only while the plane is moving.
		/// </summary>
		protected virtual void UpdateAngley () {
				if (!isFloatEquel (fly_speed, 0)) {
						float turn_speed_real = turn_speed;
						float updatedAngleZ = myTransform.eulerAngles.z;
						float updatedAngleY = myTransform.eulerAngles.y;
						if (!isOnRunway) {
								// 转弯速度应当由Z轴来进行判定
								if (updatedAngleZ > 270) {
										updatedAngleZ = 360 - updatedAngleZ;
								}
								// In the air, the yaw rate scales with bank. For example, with
								// turn_speed 40 and maxAnglez 30, a 15 degree bank gives 20
								// degrees per second. Lerp clamps, so banks past maxAnglez give
								// the full rate.
								turn_speed_real = Mathf.Lerp (0, turn_speed, Mathf.Abs (updatedAngleZ) / maxAnglez);
								this.deltaAngley = turn_speed_real * GameManager.deltaTime;
								// A roll below 270 is a positive bank and turns yaw negative; a
								// folded roll from the upper range turns it positive.
								if (myTransform.eulerAngles.z < 270) {
										deltaAngley = (-deltaAngley);
								}
						} else {
								float leftRight_ratio;
								this.deltaAngley = 0;
								if (isTurn) {
									if (GameData.isGravityContrl) {
										leftRight_ratio = GravityCtrlButton.ratiox;	
									} else {
										leftRight_ratio = JoyStickCtrlBt.ratiox;
									}
										
										// On the runway the yaw follows the input ratio directly,
										// because roll is not applied there; isLeft flips the
										// sign.
										this.deltaAngley = leftRight_ratio * this.turn_speed * GameManager.deltaTime;
								}
								if (isLeft) {
										this.deltaAngley = ((-1) * this.deltaAngley);
								}
						}
						updatedAngleY += deltaAngley;
						myTransform.eulerAngles = new Vector3 (myTransform.eulerAngles.x, updatedAngleY, myTransform.eulerAngles.z);
				}
		}

		//轮子控制
		protected void wheelControl () {
				// Wheels are shown on the runway and during will-landing, and hidden in any other
				// airborne state.
				if (isOnRunway) {
						if (planeWheel != null && !planeWheel.gameObject.activeSelf) {
								planeWheel.gameObject.SetActive (true);
						}
				} else {
						if (planeWheel != null && !isOnRunway) {
								if (isWill_landing) {
										if (!planeWheel.gameObject.activeSelf) {
												planeWheel.gameObject.SetActive (true);
										}
								} else {
										if (planeWheel.gameObject.activeSelf) {
												planeWheel.gameObject.SetActive (false);
										}
								}
						}
				}
		}
}

/*
 * Runs a shoot-the-plane round: the plane sprite crosses the screen in alternating directions
 * under LeanTween, each pass starting the next from its completion callback, while Update counts
 * down and watches for a single touch. A touch compares crosshair and plane positions, then either
 * drops the plane or ends after a delay, and sends the result with tellServerResult. m_bRun gates
 * the countdown, the touch check and the chain of passes.
 */
using UnityEngine;
using System.Collections;
namespace CyviDor
{
	public class SportCameraMediator : BaseGameMediator
	{
		
		public UISpriteWrapper m_bike;
		public UISpriteWrapper m_camera;
		public UISpriteWrapper m_backgourd;
		public UISpriteWrapper m_fire;
		public UISpriteWrapper m_gun;
		
		//音频参数
		public string audioId_plane = string.Empty;
		public string audioId_fire = string.Empty;
		public string audioId_win = string.Empty;
		public string audioId_lose = string.Empty;
		
		protected float m_nSceneWidth;
		
		protected LTDescr m_tween;
		protected Vector3 m_startPos;
		protected Vector3 m_endPos;
		
		protected float m_fOnceTime;//表示物体运行一遍的时间.
		
		protected float countTime;//倒计时.
		private const float DROP_TIME = 1;
		private const float FADE_SPEED = 0.2f;
		private bool m_bRun;
		private float fRoadPosy ;
		protected int fly_times;//标记飞机换起飞地点
		private float m_fFlashRun;
		private int m_fFlashStep;
		private float[] m_aAlphas = new float[]{0.5f,1,0.5f,1,0.5f,1,0};
		private float fFlashTime = 0.2f;
		private int toRight = -1;
		private float startRoadTime = 1 ;
		private Vector2 touchPoint;
		// Use this for initialization
		void Start()
		{
			initBase();
		}
		
		/// <summary>
		/// Without a config the pass time stays unset and autoScaleBack is skipped.
		/// </summary>
		override protected void initBaseInner()
		{
			m_bRun = false;
			CampusGameTempleteConfigData tempConfig = ConfigDataManagerCenter.getInstance().getData(94, m_gameId) as CampusGameTempleteConfigData;
			SportCamerConfig config = ConfigDataManagerCenter.getInstance().getData(109, tempConfig.getGameId()) as SportCamerConfig;
			if(config == null)
			{
				return;
			}
			setOnceTime(config.getRoundTime());
			m_fFlashStep = 8888;
			autoScaleBack();
		}
		
		public void setOnceTime(float time)
		{
			m_fOnceTime = time;
		}
		
		protected override void prepare4NewSetInner()
		{
			m_bRun = false;
		}
		
		// Update is called once per frame
		void Update()
		{
			if (!m_bRun)
			{
				return;
			}
			// On the frame a touch begins m_bRun is cleared, so later frames return at the top and
			// the countdown stops.
			if (Input.touchCount == 1 && canBeOp())
			{
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
					touchPoint = Input.GetTouch(0).position;
					m_bRun = false;
				}
				checkTouch();
			}
			countTime -= Time.deltaTime;
			doCountTime(countTime);
			if (countTime <= 0)
			{
				m_bRun = false;
				m_gameResult = 0;
				callPlayTimeOverAnimator();
				return;
			}
			playCameraAnimation();
		}
		
		protected override void playTimeUpAnswerInner()
		{
			base.playTimeUpAnswerInner();
			notifyFailed();
		}
		
		/// <summary>
		/// 检查点击时准星是否对准飞机.
		/// 向服务器发送结果.
		/// </summary>
		private void checkTouch()
		{
			AppCC.instance.audioApplicationController().playUISound(audioId_fire, false, false);
			
			Vector3 disPos = m_camera.gameObject.transform.localPosition - m_bike.transform.localPosition;  
			// Both axes must be within half the crosshair size plus 1% of the plane size, e.g. a
			// 200-wide crosshair and a 100-wide plane allow |dx| up to 101.
			if (Mathf.Abs(disPos.x) <= m_camera.width*0.5f + 0.01f*m_bike.width && Mathf.Abs(disPos.y) <= m_camera.height*0.5f +0.01f * m_bike.height)
			{
				notifySuccess();
			}
			else
			{
				notifyFailed();
			}
			tellServerResult();
			StartCoroutine(playGunFireAnimation());
		}
		
		/// <summary>
		/// Kicks the gun 50 units down with the muzzle flash for 0.1 s, then restores it.
		/// </summary>
		private IEnumerator playGunFireAnimation()
		{
			Vector3 srcPos = m_gun.transform.localPosition;
			m_gun.transform.localPosition = new Vector3(srcPos.x, srcPos.y - 50, srcPos.z);
			m_fire.gameObject.SetActive(true);
			yield return new WaitForSeconds(0.1f);
			m_fire.gameObject.SetActive(false);
			m_gun.transform.localPosition = srcPos;
		}
		
		private void startGame()
		{
			m_gameResult = 0;
			
			m_nSceneWidth = (float)Screen.width / (float)Screen.height * 2;
			fRoadPosy = 0;
			fly_times = 0;
			clearPlaneTween();
			countTime = m_countSecs;
			// Set before startRoad, because startMoveRound cancels and returns while m_bRun is
			// false.
			m_bRun = true;
			showDoingState();
			resetPlane();
			startRoad();
		}
		
		/// <summary>
		/// Puts the plane just past the left edge at y 100 and clears scale, rotation and any drop
		/// spin from a previous round.
		/// </summary>
		private void resetPlane()
		{
			if(LeanTween.isTweening(m_bike.gameObject))
			{
				LeanTween.cancel(m_bike.gameObject);
			}
			m_bike.transform.localPosition = new Vector3(-GameCommonInfo.GAME_UI_WIDTH/2-m_bike.width/2, 100, 0);
			m_bike.transform.localScale = new Vector3(1, 1 , 1);
			m_bike.transform.localEulerAngles = Vector3.zero;
			clearPlaneTween();
		}
		
		private void clearPlaneTween()
		{
			TweenRotation rt = m_bike.GetComponent<TweenRotation>();
			if (rt != null && rt.enabled)
			{
				rt.enabled = false;
			}
		}
		
		protected override void endGameInner()
		{
			m_bRun = false;
		}
		
		private void startRoad()
		{
			m_camera.gameObject.SetActive(true);
			m_camera.gameObject.transform.localPosition = new Vector3(0, 64, 0);
			startMoveRound();
		}
		
		
		private void playCameraAnimation()
		{
			if (m_bRun)
			{
			}
		}
		
		/// <summary>
		/// Alpha moves by FADE_SPEED per frame, clamped, so going from 1 to 0 takes five frames;
		/// cameraFadeIn mirrors it.
		/// </summary>
		private IEnumerator cameraFadeOut()
		{
			float alpha = m_camera.alpha;
			while (alpha > 0)
			{
				alpha = alpha - FADE_SPEED < 0 ? 0 : alpha - FADE_SPEED;
				m_camera.alpha = alpha;
				yield return null;
			}
		}
		
		private IEnumerator cameraFadeIn()
		{
			float alpha = m_camera.alpha;
			while (alpha < 1)
			{
				alpha = alpha + FADE_SPEED > 1 ? 1 : alpha + FADE_SPEED;
				m_camera.alpha = alpha;
				yield return null;
			}
		}
		
		
		/// <summary>
		/// World positions just past the left and right UI edges are found by setting local
		/// positions and reading back position. Even passes start at the left edge and fly right
		/// with x scale −1 and toRight 1; odd passes fly left.
		/// </summary>
		private void startMoveRound()
		{
			if(!m_bRun){
				LeanTween.cancel(m_bike.gameObject);
				return;
			}
			AppCC.instance.audioApplicationController().playUISound(audioId_plane, false, false);
			
			int planeState =getServerRandom()%3;

			m_bike.spriteName = string.Format("plane_{0}", planeState);
			m_bike.snap();
			
			m_bike.transform.localPosition = new Vector3(-GameCommonInfo.GAME_UI_WIDTH/2-m_bike.width/2, 100, 0);
			m_startPos = m_bike.transform.position;
			m_bike.transform.localPosition = new Vector3(GameCommonInfo.GAME_UI_WIDTH/2+m_bike.width/2, 100, 0);
			m_endPos = m_bike.transform.position;
			// toPos is where the plane is placed and fromPos is the tween target.
			Vector3 toPos , fromPos;
			
			if (fly_times%2 == 0)
			{
				toPos = m_startPos;
				fromPos = m_endPos;
				m_bike.transform.localScale = new Vector3(-1, 1 , 0);
				toRight = 1;
			}
			else
			{
				toPos = m_endPos;
				fromPos = m_startPos;
				m_bike.transform.localScale = new Vector3(1, 1 , 0);
				toRight = -1;
			}
			fly_times++;
			m_bike.transform.position = toPos;
			m_tween = LeanTween.moveX(m_bike.gameObject, fromPos.x, m_fOnceTime);
			m_tween.setOnComplete(startMoveRound);
		}
		
		private void onMove2end()
		{
			startMoveRound();
		}
		
		
		
		/// <summary>
		/// 	成功时停止飞机的移动,并播放坠落动画.
		/// 	延时播放结果音效并结束游戏.
		/// </summary>
		private void notifySuccess()
		{
			LeanTween.cancel(m_bike.gameObject);
			Vector3 nowVector3 = m_bike.transform.localPosition;
			
			// The landing point is local y −200, shifted along the flight by half the UI width
			// divided by the pass time, e.g. 1280 and 4 s give 160; a temporary local move
			// converts it to world space before the plane is restored.
			m_bike.transform.localPosition = new Vector3(m_bike.transform.localPosition.x + toRight * GameCommonInfo.GAME_UI_WIDTH/2 / m_fOnceTime, -200, 0);
			Vector3 aimVector = m_bike.transform.position;
			m_bike.transform.localPosition = nowVector3;
			LeanTween.move(m_bike.gameObject, aimVector, DROP_TIME);
			LeanTween.scale(m_bike.gameObject, new Vector3(0.1f,0.1f,1), DROP_TIME);
			playPlaneDropAnimation();
			m_gameResult = 1;
			// Clearing m_bRun stops input and the countdown; the win sound comes as the one-second
			// drop ends and endGame half a second later.
			endGameInner();
			Invoke("playResultSound", DROP_TIME);
			Invoke("endGame", DROP_TIME + 0.5f);
		}
		
		/// <summary>
		/// 音效.
		/// </summary>
		private void playResultSound()
		{
			if(m_gameResult == 1)
			{
				AppCC.instance.audioApplicationController().playUISound(audioId_win, false, false);	
			}
			else
			{
				AppCC.instance.audioApplicationController().playUISound(audioId_lose, false, false);	
			}
		}
		
		/// <summary>
		/// A rotation left from an earlier drop is just re-enabled, as clearPlaneTween disables it
		/// on restart; otherwise a looping full turn every 0.5 s is added.
		/// </summary>
		private void playPlaneDropAnimation()
		{
			TweenRotation rt = m_bike.GetComponent<TweenRotation>();
			if (rt != null)
			{
				rt.enabled = true;
				return;
			}
			rt = m_bike.gameObject.AddComponent<TweenRotation>();
			rt.from = Vector3.zero;
			rt.to = new Vector3(0, 0, 360);
			rt.duration = 0.5f;
			rt.style = UITweener.Style.Loop;
			rt.PlayForward();
		}
		
		/// <summary>
		/// 判断游戏停止运行并且,提示失败,
		/// </summary>
		private void notifyFailed()
		{
			m_gameResult = 0;
			endGameInner();
			Invoke("playResultSound", 0.4f);
			// checkLastTime() true waits 2 s before endGame instead of 0.5 s; the lose sound plays
			// at 0.4 s either way.
			if (checkLastTime())
			{
				Invoke("endGame", 2f);
			}
			else
			{
				Invoke("endGame", 0.5f);
			}
		}
		
		protected override void setPlayStatInner()
		{
			if(m_isPlay)
			{
				startGame();
			}
			else
			{
				endGame();
			}
		}
	}
}

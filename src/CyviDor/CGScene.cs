/*
 * Plays one scripted cutscene and then restores the game. Start picks what drives it: a trigger
 * sequence from startTrigger that ends when endTrigger completes, an Animator or legacy Animation
 * that Update polls, or, with none of these, an immediate end. The static skipNext and
 * completeNext flags are shared by all instances, so code elsewhere can end the running cutscene.
 * onCGEnd runs once, then goes through an optional black transition into onCGEndInner, which
 * brings back the main camera, terrain and render settings before the object deactivates and
 * destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor {
    public class CGScene : MonoBehaviour {
        public const string CG_OPEN = "CG_Open";
        public const string CG_STORM_OPEN = "CG_Storm_Open";
        /// <summary>
        /// Static, so a request reaches whichever instance is polling in Update; Start and onCGEnd
        /// both clear these flags so a request left from one cutscene does not end the next one as
        /// it starts.
        /// </summary>
        public static bool skipNext;
        public static bool completeNext = false;

        public bool isOpening;
        public bool isEnterScene;

        public string cgKey = string.Empty;
        public HostCameraBase cam;
        public Camera commonCam;
        public string animationName = string.Empty;
        public SceneTriggerPoint startTrigger;
        public SceneTriggerPoint endTrigger;
        public SceneTriggerPoint clearTrigger;
        public Animator animatorComp;
        public Animation animationComp;
        public bool useStartTransition = true;
        public int startTransitionId = 4;
        public bool useEndTransition = true;
        public int endTransitionId = 3;

        public bool replaceRenderSettings;
        public bool fog;
        public Color fogColor;
        public FogMode fogMode;
        public float fogDensity;
        public float fogStartDistance;
        public float fogEndDistance;
        public Color ambientLight;
        public float haloStrength;
        public float flareStrength;
        public float flareFadeSpeed;

        /// <summary>
        /// Camera.main as found at start; it is switched off for the cutscene and switched back on
        /// in onCGEndInner.
        /// </summary>
        private Camera m_cachedCamera;
        private bool m_complete;
        private UILabelWrapper m_openingSkipLabel;
        private TweenAlpha m_openingSkipTween;

        protected void Start() {
            // Outside the opening cutscene, nothing is set up unless the player has a positive
            // uid, and Update stays idle under the same guard.
            if (!isOpening) {
                if (GameCommonInfo.MY_UID <= 0)
                    return;
            } else {
                ApplicationFacade.getInstance().SendNotification("OPENING_CG_PREPARED", cgKey);
            }
            completeNext = false;
            skipNext = false;

            if (cam != null) {
                // Clears the UI, RenderTexture and Rigidbody layer bits from the cutscene camera's
                // mask; & 31 keeps the shift inside an int's 32 bits, so layer 5 gives ~(1 << 5),
                // which turns off only bit 5.
                cam.camera.cullingMask &= ~(1 << (GameCommonInfo.GAME_LAYER_DEFINE_UI & 31));
                cam.camera.cullingMask &= ~(1 << (GameCommonInfo.GAME_LAYER_DEFINE_RenderTexture & 31));
                cam.camera.cullingMask &= ~(1 << (GameCommonInfo.GAME_LAYER_DEFINE_Rigidbody & 31));
                cam.camera.depth = -1f;
            }

            if (commonCam != null) {
                commonCam.cullingMask &= ~(1 << (GameCommonInfo.GAME_LAYER_DEFINE_UI & 31));
                commonCam.cullingMask &= ~(1 << (GameCommonInfo.GAME_LAYER_DEFINE_RenderTexture & 31));
                commonCam.cullingMask &= ~(1 << (GameCommonInfo.GAME_LAYER_DEFINE_Rigidbody & 31));
                commonCam.camera.depth = -1f;
            }

            // Trigger-driven case: endTrigger is set to post CG_CAN_COMPLETE when it ends, and
            // onTriggerComplete ends the cutscene once the finished point is endTrigger.
            if (startTrigger != null) {
                onCGStart();
                if (endTrigger != null) {
                    endTrigger.endNotification = "CG_CAN_COMPLETE";
                }
                TriggerManager.instance.startTrigger(9,
                    startTrigger,
                    onTriggerComplete);
            } else if (animatorComp != null) {
                onCGStart();
            } else if (animationComp != null) {
                onCGStart();
            } else {
                // Nothing to play, so the cutscene ends at once, still going through the end
                // transition and cleanup.
                onCGEnd();
            }
        }

        protected void Update() {
            if ((!isOpening) && GameCommonInfo.MY_UID <= 0)
                return;

            // skipNext takes priority over the other checks, and OPENING_CG_SKIP is posted whether
            // or not this is the opening cutscene.
            if (skipNext) {
                ApplicationFacade.getInstance().SendNotification("OPENING_CG_SKIP", cgKey);
                onCGEnd();
            } else if (completeNext) {
                onCGEnd();
            } else if (animatorComp != null && animatorComp.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1) {
                onCGEnd();
            } else if (animationComp != null) {
                if (!animationComp.isPlaying)
                    onCGEnd();
            }
        }

        protected void OnDestroy() {
            if (m_openingSkipLabel != null) {
                if (m_openingSkipTween != null) {
                    m_openingSkipTween.enabled = false;
                    m_openingSkipTween = null;
                }
                UIWrapperHelper.instance.destroy(m_openingSkipLabel, true, true);
                m_openingSkipLabel = null;
            }
        }

        /// <summary>
        /// Hides the label and unregisters itself from the tween's onFinished so it does not fire
        /// again.
        /// </summary>
        protected void onSkipLabelTweenComplete() {
            if (m_openingSkipLabel == null)
                return;
            m_openingSkipLabel.hide();

            if (m_openingSkipTween == null)
                return;
            EventDelegate.Remove(m_openingSkipTween.onFinished, onSkipLabelTweenComplete);
        }

        protected void onCGStart() {
            if (useStartTransition)
                ApplicationControllerCenter.getInstance().guideApplicationcontroller().showUITrigger(startTransitionId, null, null, true);
            m_cachedCamera = Camera.main;
            if (m_cachedCamera != null) {
                m_cachedCamera.gameObject.SetActive(false);
            }

            if (!isOpening) {
                ApplicationControllerCenter.getInstance().terrainApplicationController().hideTerrain();
            }

            // cacheRenderSettings runs before any field is overwritten so that
            // recoverRenderSettings in onCGEndInner can put the scene's values back; that recover
            // call runs even when this block was skipped.
            if (replaceRenderSettings) {
                RenderSettingsManager.instance.cacheRenderSettings();
                RenderSettings.fog = fog;
                RenderSettings.fogColor = fogColor;
                RenderSettings.fogMode = fogMode;
                RenderSettings.fogDensity = fogDensity;
                RenderSettings.fogStartDistance = fogStartDistance;
                RenderSettings.fogEndDistance = fogEndDistance;
                RenderSettings.ambientLight = ambientLight;
                RenderSettings.haloStrength = haloStrength;
                RenderSettings.flareStrength = flareStrength;
                RenderSettings.flareFadeSpeed = flareFadeSpeed;
            }
            ApplicationFacade.getInstance().SendNotification("CG_SKIP_SHOW");
        }

        protected void onTriggerComplete(SceneTriggerPoint point, object param) {
            // Each trigger point that finishes in the sequence reports here; only endTrigger ends
            // the cutscene.
            if (point.Equals(endTrigger)) {
                onCGEnd();
            }
        }

        protected void onCGEnd() {
            // Update can reach onCGEnd on every frame its end condition holds, so this latch makes
            // the teardown run once.
            if (m_complete)
                return;
            // Stops whatever triggers are still running, then starts clearTrigger with no
            // completion callback.
            TriggerManager.instance.stopAll();
            TriggerManager.instance.startTrigger(9, clearTrigger);

            ApplicationFacade.getInstance().SendNotification("CG_SKIP_HIDE");
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().clearUISubtitles();
            completeNext = false;
            skipNext = false;
            m_complete = true;

            // With the transition, onCGEndInner waits for onBlackComplete; without it, the cleanup
            // runs now.
            if (useEndTransition)
                ApplicationControllerCenter.getInstance().guideApplicationcontroller().showUITrigger(endTransitionId, null, onBlackComplete, true);
            else
                onCGEndInner();
        }

        protected void onCGEndInner() {
            if (m_cachedCamera != null) {
                m_cachedCamera.gameObject.SetActive(true);
            }

            if (cam != null) {
                cam.gameObject.SetActive(false);
            }

            if (commonCam != null) {
                commonCam.gameObject.SetActive(false);
            }

            RenderSettingsManager.instance.recoverRenderSettings();

            // Outside the opening, the terrain returns and the guide is told to advance; with
            // isEnterScene the current scene's windows open first, and onSceneWindowShown then
            // plays transition 4 and destroys the object when it finishes.
            if (!isOpening) {
                ApplicationControllerCenter.getInstance().terrainApplicationController().showTerrain();
                ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete("GUIDE_MOVIE_NEXT");
                if (isEnterScene) {
                    int sceneId = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene();
                    int buildingType = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentBuildingType();
                    ApplicationControllerCenter.getInstance().windowApplicationController().showSceneWindows(sceneId, buildingType, onSceneWindowShown, false);
                } else
                    onNoSceneWindowEnd();
            } else {
                // Destroy is deferred to the end of the frame, so OPENING_CG_COMPLETE is still
                // posted from this instance.
                onNoSceneWindowEnd();
                ApplicationFacade.getInstance().SendNotification("OPENING_CG_COMPLETE", cgKey);
            }
        }

        protected void onBlackComplete(object param) {
            onCGEndInner();
        }

        protected void onSceneWindowShown() {
            this.gameObject.SetActive(false);

            ApplicationControllerCenter.getInstance().guideApplicationcontroller().showUITrigger(4, null, onUnBlackComplete, true);
        }

        protected void onNoSceneWindowEnd() {
            this.gameObject.SetActive(false);

            onUnBlackComplete(null);
        }
        protected void onUnBlackComplete(object param) {
            Destroy(this.gameObject);
        }
    }
}

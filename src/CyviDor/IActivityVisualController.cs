/*
 * Visual side of a character's activity: it plays behaviors by integer ID and reports their end
 * through an optional listener. The same object moves and turns the visual object and answers
 * grounding, facing, height, frame and animation-progress queries. It also controls alpha, swing,
 * body effects, sound and visibility, and checks dynamic ground.
 */
using UnityEngine;

namespace CyviDor{
	/// <summary>
	/// 人物活动状态下的可见性操作接口
	/// </summary>
	public interface IActivityVisualController {
		/// <summary>
		/// Only actionID is required; the listener defaults to null, loop to 1, fActionTime to 0
		/// and every flag to false.
		/// </summary>
		void doBehavior(int actionID, IActivityVisualControllerEventListener listener = null, bool restart = false, int loop = 1, bool keepEndFrame = false, float fActionTime = 0, bool bExceedNormalTime = false, bool reverse = false);
		bool	isCurrentBehaviorLoop();
	    int getCurrentBehavior();
		void setPosition(Vector3 position);
		Vector3 getPosition();
		void setPositionDirectly(Vector3 position);
	    void setPositionOffset(Vector3 offset);
		void turnLeft();
		void turnRight();
		void turnUp();
		void turnDown();
		void turnDirection(Vector3 direction);
		void turnRealDirection(Vector3 direction);
		void tryTurnRealDirection(Vector3 direction);
		void turnAngle(float fAngle);
	bool isFaceLeft();
	bool isFaceRight();
		void turnBody();
		void setAlpha(float alpha);
		float getAlpha();
	    int getCurrentFrame();
	    bool	isGrounded();
	    int		getWalkableMask();
	    int getMoveUpState();
	    GameObject getVisualObject();
	float getAnimationProgress();
	bool isAnimationPlaying(int behaviorId);
    void updateMove();
	bool isKeepFaceCamera();
	float getCameraKeepAngle();
	float getHeight();
	/// <summary>
	/// autoChangeFace defaults to true, so callers pass false to look toward a point without
	/// changing facing.
	/// </summary>
	void lookAt(Vector3 lastPosition,Vector3 currentPosition, bool autoChangeFace = true);
	void startSwing(bool bLeft = true);
	void stopSwing();
	void lerp2stopSwing();
	float getAnimationLength(int behaviorId);
	IFightAgent getFightAgent();
	float getCurrentAnimationTime();
	bool hasAnimation(int behaviorId);
	void setBodyEffect(int nEffect,string sBody,bool bAttach);
	int getID();
	void reset();
	void showVisual();
	void hideVisual();

	bool isOnDynamicGround(SceneDynamicGroundObject ground);
	Vector3 getDynamicGroundCenter();
	SoundLocation getSoundLocation();
	void triggerSound(bool forStop);
	GameObject getAnimationObject();
	void playJumpAudio();
	}
}

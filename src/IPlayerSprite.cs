/*
 * Contract for the visual sprite behind a character, returned by IPlayer.getRoleSprite. It covers
 * visibility, turning, and free-turn, lock-turn and lock-move flags. It also answers animation
 * queries by behavior id, and handles show-time, weapon models, behavior config, and radius and
 * height.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public interface IPlayerSprite
{
    void show();
    void hide();
    /// <summary>
    /// showTime takes the IFightPlayer and returns an int; isShowTime tests a
    /// RoleSpriteConfig.ShowCondition against any number of condition values.
    /// </summary>
    int showTime(IFightPlayer player, bool skip = false);
    bool isShowTime(RoleSpriteConfig.ShowCondition condition, bool showTime, params System.Object[] conditionValues);
    bool isVisible();

    GameObject getVisualObject();

    void turnRight();
    void turnLeft();

    float getAnimationProgress();

    void setFreeTurn(bool value);
    void setLockTurn(bool value);
    void setLockMove(bool value);

    void setGameObjet(GameObject obj, int modle, bool reuse = false);
    void reuse();

    float getAnimationLength(int behaviorId);
    int getCurrentBehavior();

    void turnRealDirection(Vector3 direction);
    SceneTriggerArea getNPCArea();
    GameObject getAnimationObject();
    bool isAnimationPlaying(int behaviorId);

    bool needAI();

    bool getIsShowTime();
    bool getIsShowTimeReady();

    SoundLocation getSoundLocation();

    void changeWeaponavatars(int action, bool forced = false);
    void setWeaponModels(List<WeaponLoadAsyncVO> asyncVOs);

    float getRadius();
    float getHeight();
    bool updateBehaviorConfig();
    void changeBehaviorConfig(int behaviorType);

    void setAllowThroughCollideSides(bool value);
}

/*
 * Callbacks from a character's script. They cover attack, move, sky, shake, effect, body-effect
 * and footstep frames, auto-move end or failure, time scale, trigger start and end, controller
 * collider hits, entering or leaving the camera view, drop pickups, and seesaw enter and exit.
 */
using System;
using UnityEngine;

public interface IPlayerScriptEventListener
{
    void onAwake();
    void onAttackFrame(int frameid);
    void onAutoMoveEnd();
    void onAutoMoveFailed();
    void onMoveFrame(int frameid, float frameTime);
    void onSkyFrame(bool bInSky);
    void onTimeScale(float scale);
    void onShakeFrame(int nShake);
    void onEffectFrame(int nEffect, bool bAttach, string sBody);
    void onActionEffect(int nEffect);
    void onAudioEffect(string sounds);
    void onFootStepFrame();
    void onTriggerStart(System.Object trigger);
    void onTriggerEnd(System.Object trigger);
    void onControllerColliderHit(ControllerColliderHit hit);
    void onInOutCamera(bool bInCamera);
    void onPickDrop(BattleDropItem dropItem);
    void onBodyEffect(int nEffect, string sBody, bool bAttach);

    void onSeeSawEnter(SceneSeeSawObject obj);
    void onSeeSawExit(SceneSeeSawObject obj);
}

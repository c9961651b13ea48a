/*
 * Runs a timed dissolve-in or dissolve-out on this NPC's player and pet sprites. It switches their
 * materials to the Custom/DissolveForceField shader and then drives the shader's _SliceAmount on
 * each global timer tick. change2DissolveState must run first, because it is the only place that
 * fills cellObjects. The show and hide methods reset every listed material, subscribe to the
 * global timer, and let onGlobalTimerLocal step Update until the target is reached; at that point
 * the stored callback fires and the subscription is dropped. The immediate variants write the
 * final amount at once and set the state to idle, so a running timed animation stops on its next
 * tick.
 */
using System.Collections.Generic;
using CyviDor;
using UnityEngine;

namespace CyviDor {
public class DoctorXNPCObject : PKNPCObject, IGlobalTimerLocalListener
{
    /// <summary>
    /// These completion callbacks for the show and hide runs are each cleared before being invoked.
    /// A callback that starts a new animation can therefore store its own callback without it being
    /// wiped afterwards.
    /// </summary>
    UIStatic.UIDelegate<object> callback4ShowCompleted;
    UIStatic.UIDelegate<object> callback4HideCompleted;

    /// <summary>
    /// Duration in seconds of a full run. The per-second step is the slice range divided by this
    /// value, so the defaults give 0.45 / 1.5 = 0.3 per second. A value of 0 is replaced by 1 when
    /// a run starts, which avoids dividing by zero.
    /// </summary>
    public float _sliceTime = 1.5f;
    /// <summary>
    /// Seconds, counted from the timer's deltaTime, that a run waits before the slice amount starts
    /// moving. Each timed run resets _currentTime to 0.
    /// </summary>
    public float _delayTime;
    /// <summary>
    /// _initSliceAmount and _endSliceAmount bound the _SliceAmount range. Show moves from the end
    /// value down to the init value, and hide moves from 0 up to the end value.
    /// </summary>
    float _initSliceAmount = 0;
    float _defaultReflectPower = 0;

    /// <summary>
    /// The holo, rim, rim power and reflect values are written to every listed material when a run
    /// starts and on every animating tick. Changes to these fields therefore take effect from the
    /// next tick.
    /// </summary>
    Color _defaultHoloColor = new Color(0.19f, 0.48f, 0.725f, 1);
    Color _defaultRimColor = new Color(0.075f, 0.22f, 0.34f, 1);
    float _defaultRimPower = 1;

    float _currentSliceAmount = 0;

    /// <summary>
    /// Units of _SliceAmount per second, recomputed at the start of every timed run.
    /// </summary>
    float _sliceEachAmount = 0.1f;

    float _endSliceAmount = 0.45f;

    float _currentTime = 0;

    /// <summary>
    /// Also read by onGlobalTimerLocal to decide when to unsubscribe from the timer.
    /// </summary>
    int m_state;

	/// <summary>
	/// Sprite configs whose materials were switched to the dissolve shader. Every animation method
	/// writes only to these, and disposePlayer empties the list.
	/// </summary>
	public List<RoleSpriteConfig> cellObjects = new List<RoleSpriteConfig>();

    /// <summary>
    /// A sprite is added to cellObjects only when its shader is swapped here. A renderer already on
    /// the dissolve shader is skipped entirely: its slice guide is not replaced and it is not added
    /// to the list. The texture defaults to null and is passed straight to SetTexture.
    /// </summary>
    public void change2DissolveState(Texture2D _sliceTexture = null)
    {
		if (this.m_player != null && null != this.m_player.getPlayerScript() && null != this.m_player.getPlayerScript().mainRender) {
			if (this.m_player.getPlayerScript().mainRender.material.shader.name != "Custom/DissolveForceField"){
				Shader dissolveShader = Shader.Find("Custom/DissolveForceField");
				this.m_player.getPlayerScript().mainRender.material.shader = dissolveShader;
				this.m_player.getPlayerScript().mainRender.material.SetTexture("_SliceGuide",_sliceTexture);
				if(!cellObjects.Contains(this.m_player.getPlayerScript())){
					cellObjects.Add(this.m_player.getPlayerScript());
				}
			}
		}
		
		// The same steps are repeated for the pet, so one call can add zero, one or two entries.
		if (this.m_pet != null && null != this.m_pet.getPlayerScript() && null != this.m_pet.getPlayerScript().mainRender) {
			if (this.m_pet.getPlayerScript().mainRender.material.shader.name != "Custom/DissolveForceField"){
				Shader dissolveShader = Shader.Find("Custom/DissolveForceField");
				this.m_pet.getPlayerScript().mainRender.material.shader = dissolveShader;
				this.m_pet.getPlayerScript().mainRender.material.SetTexture("_SliceGuide",_sliceTexture);
				if(!cellObjects.Contains(this.m_pet.getPlayerScript())){
					cellObjects.Add(this.m_pet.getPlayerScript());
				}
			}
		}
	}
	

    public void doObjectsShowAnimation(UIStatic.UIDelegate<object> callback = null)
    {
		// Subscribes before anything else. If the list turns out to be empty, the block below
		// unsubscribes again.
		GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
        callback4ShowCompleted = callback;
        m_state = 1;
        _currentTime = 0;
        if (_sliceTime == 0) _sliceTime = 1;
        _sliceEachAmount = (_endSliceAmount - _initSliceAmount) / _sliceTime;
        // Show starts at the end amount and counts down toward _initSliceAmount.
        _currentSliceAmount = _endSliceAmount;

        int count = cellObjects.Count;
        for (int j = 0; j < count; j++)
        {
            RoleSpriteConfig cObj = cellObjects[j];
            cObj.mainRender.material.SetColor("_HoloColor", _defaultHoloColor);
            cObj.mainRender.material.SetColor("_RimColor", _defaultRimColor);
            cObj.mainRender.material.SetFloat("_RimPower", _defaultRimPower);
            cObj.mainRender.material.SetFloat("_SliceAmount", _currentSliceAmount);
            cObj.mainRender.material.SetFloat("_ReflectPower", _defaultReflectPower);
        }

        // With nothing to animate, the run ends at once. The state goes idle, the timer
        // subscription is dropped, and the callback fires synchronously before this method
        // returns.
        if (count == 0)
        {
            m_state = 0;
            GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
            if ((callback4ShowCompleted as UIStatic.UIDelegate<object>) != null)
            {
                UIStatic.UIDelegate<object> completed = callback4ShowCompleted;
                callback4ShowCompleted = null;
                completed(this);
            }
        }
    }

    public void doObjectsHideAnimation(UIStatic.UIDelegate<object> callback = null)
    {

        GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
        callback4HideCompleted = callback;
        m_state = 2;
        _currentTime = 0;
        if (_sliceTime == 0) _sliceTime = 1;
        _sliceEachAmount = (_endSliceAmount - _initSliceAmount) / _sliceTime;
        // Hide starts at 0 and counts up to _endSliceAmount. With the defaults that is 0 to 0.45
        // at 0.3 per second, about 1.5 seconds plus _delayTime.
        _currentSliceAmount = 0.0f;

        int count = cellObjects.Count;
        for (int j = 0; j < count; j++)
        {
            RoleSpriteConfig cObj = cellObjects[j];
            cObj.mainRender.material.SetColor("_HoloColor", _defaultHoloColor);
            cObj.mainRender.material.SetColor("_RimColor", _defaultRimColor);
            cObj.mainRender.material.SetFloat("_RimPower", _defaultRimPower);
            cObj.mainRender.material.SetFloat("_SliceAmount", _currentSliceAmount);
            cObj.mainRender.material.SetFloat("_ReflectPower", _defaultReflectPower);
        }
        if (count == 0)
        {
            m_state = 0;
            GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
            if ((callback4HideCompleted as UIStatic.UIDelegate<object>) != null)
            {
                UIStatic.UIDelegate<object> completed = callback4HideCompleted;
                callback4HideCompleted = null;
                completed(this);
            }
        }
    }

    /// <summary>
    /// Leaves the timer subscription alone. Setting the state to 0 still stops a running timed run,
    /// because the next onGlobalTimerLocal call sees state 0 and unsubscribes. Only the show
    /// callback is replaced and fired here; a pending hide callback stays stored.
    /// </summary>
    public void doObjectsShowAnimationImmediately(UIStatic.UIDelegate<object> callback = null)
    {
        callback4ShowCompleted = callback;

        int count = cellObjects.Count;
        for (int j = 0; j < count; j++)
        {
            RoleSpriteConfig cObj = cellObjects[j];
            cObj.mainRender.material.SetColor("_HoloColor", _defaultHoloColor);
            cObj.mainRender.material.SetColor("_RimColor", _defaultRimColor);
            cObj.mainRender.material.SetFloat("_RimPower", _defaultRimPower);
            cObj.mainRender.material.SetFloat("_SliceAmount", 0);
            cObj.mainRender.material.SetFloat("_ReflectPower", _defaultReflectPower);
        }
        m_state = 0;
        if ((callback4ShowCompleted as UIStatic.UIDelegate<object>) != null)
        {
            UIStatic.UIDelegate<object> completed = callback4ShowCompleted;
            callback4ShowCompleted = null;
            completed(this);
        }
    }

    /// <summary>
    /// Mirrors the immediate show, but writes _endSliceAmount instead of 0.
    /// </summary>
    public void doObjectsHideAnimationImmediately(UIStatic.UIDelegate<object> callback = null)
    {
        callback4HideCompleted = callback;

        int count = cellObjects.Count;
        for (int j = 0; j < count; j++)
        {
            RoleSpriteConfig cObj = cellObjects[j];
            cObj.mainRender.material.SetColor("_HoloColor", _defaultHoloColor);
            cObj.mainRender.material.SetColor("_RimColor", _defaultRimColor);
            cObj.mainRender.material.SetFloat("_RimPower", _defaultRimPower);
            cObj.mainRender.material.SetFloat("_SliceAmount", _endSliceAmount);
            cObj.mainRender.material.SetFloat("_ReflectPower", _defaultReflectPower);
        }
        m_state = 0;
        if ((callback4HideCompleted as UIStatic.UIDelegate<object>) != null)
        {
            UIStatic.UIDelegate<object> completed = callback4HideCompleted;
            callback4HideCompleted = null;
            completed(this);
        }
    }

    /// <summary>
    /// Timer entry point. It passes the tick's deltaTime to Update, then unsubscribes once the
    /// state is idle, which includes the tick on which a run finishes.
    /// </summary>
    public bool onGlobalTimerLocal(GlobalTimerParam param)
    {
        Update(param.deltaTime);
        if (m_state == 0)
        {
            GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
        }
        return false;
    }

    /// <summary>
    /// Each animating tick first writes the current amount to all listed materials and only then
    /// steps it. The value written on a tick is therefore the one computed on the previous tick.
    /// </summary>
    void Update(float deltaTime)
    {
		//m_state:0为什么都不做,1为显示动画,2为隐藏动画
        if (m_state == 0)
        {
            _currentTime += deltaTime;
            return;
        }

        // _currentTime grows only while the delay is being waited out. Once it reaches _delayTime,
        // it is no longer advanced for the rest of the run.
        if (_currentTime < _delayTime)
        {
            _currentTime += deltaTime;
            return;
        }

        int count = cellObjects.Count;
        for (int j = 0; j < count; j++)
        {
            RoleSpriteConfig cObj = cellObjects[j];
            cObj.mainRender.material.SetColor("_HoloColor", _defaultHoloColor);
            cObj.mainRender.material.SetColor("_RimColor", _defaultRimColor);
            cObj.mainRender.material.SetFloat("_RimPower", _defaultRimPower);
            cObj.mainRender.material.SetFloat("_SliceAmount", _currentSliceAmount);
            cObj.mainRender.material.SetFloat("_ReflectPower", _defaultReflectPower);
        }

        if (m_state == 1) //show
        {
            // The step is scaled by Unity's Time.deltaTime. Example with the defaults: 0.45
            // falling by 0.3 per second crosses 0 after about 1.5 seconds. On that tick the amount
            // is clamped to _initSliceAmount, the state goes idle, and the show callback fires.
            if (_currentSliceAmount > _initSliceAmount)
            {
                _currentSliceAmount -= _sliceEachAmount * Time.deltaTime;
            }
            else
            {
                _currentSliceAmount = _initSliceAmount;
                m_state = 0;
                if ((callback4ShowCompleted as UIStatic.UIDelegate<object>) != null)
                {
                    UIStatic.UIDelegate<object> callback = callback4ShowCompleted;
                    callback4ShowCompleted = null;
                    callback(this);
                }
            }
        }
        else if (m_state == 2) //hide
        {
            // Mirrors the show branch, climbing toward _endSliceAmount and firing the hide
            // callback once it is reached.
            if (_currentSliceAmount < _endSliceAmount)
            {
                _currentSliceAmount += _sliceEachAmount * Time.deltaTime;
            }
            else
            {
                _currentSliceAmount = _endSliceAmount;
                m_state = 0;
                if ((callback4HideCompleted as UIStatic.UIDelegate<object>) != null)
                {
                    UIStatic.UIDelegate<object> callback = callback4HideCompleted;
                    callback4HideCompleted = null;
                    callback(this);
                }
            }
        }
	}
	
	/// <summary>
	/// After the base cleanup, drops both pending callbacks without calling them, leaves the global
	/// timer and empties cellObjects. change2DissolveState must run again before another animation
	/// affects anything.
	/// </summary>
	override public void disposePlayer(){
		base.disposePlayer();
		callback4HideCompleted = null;
		callback4ShowCompleted = null;
		GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
		cellObjects.Clear();
	}
	
	/// <summary>
	/// Shows the player and pet along with the base activation; each one is skipped when null.
	/// </summary>
	override public void activePlayer(){
		base.activePlayer();
		if (this.m_player != null){
			this.m_player.show();
		}
		if (this.m_pet != null){
			this.m_pet.show();
		}
	}

	override public void deactivePlayer(){
		base.deactivePlayer();
		if (this.m_player != null){
			this.m_player.hide();
		}
		if (this.m_pet != null){
			this.m_pet.hide();
		}
	}
}
}

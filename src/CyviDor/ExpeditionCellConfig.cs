/*
 * Drives a dissolve effect on a set of renderers by animating the _SliceAmount float on their
 * materials. Show starts fully sliced at _endSliceAmount and Update lowers the value toward
 * _initSliceAmount. Hide starts at 0 and Update raises it to _endSliceAmount. Each timed run waits
 * _delayTime, then fires the matching callback and goes idle. Immediate variants write the final
 * value at once and call back within the same call. initObjects gives each renderer its own
 * material copy on a dissolve shader, carrying over the cached slice texture.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    public class ExpeditionCellConfig : SceneCellConfig
    {
        /// <summary>
        /// Fixed colours and rim power, written to every material on each start and on each
        /// animating frame.
        /// </summary>
        private Color _defaultHoloColor = new Color(0.19f, 0.48f, 0.725f, 1.0f);
        private Color _defaultRimColor = new Color(0.075f, 0.22f, 0.34f, 1.0f);
        private float _defaultRimPower = 1f;

        /// <summary>
        /// Slice change per second. Each start recomputes it from the slice range and m_sliceTime,
        /// so this initial value is always replaced.
        /// </summary>
        private float _sliceEachAmount = 0.1f;
        /// <summary>
        /// Slice amount when fully hidden; show runs start here and hide runs end here.
        /// </summary>
        private float _endSliceAmount = 0.45f;

        /// <summary>
        /// Seconds to wait after a start before animating, measured with _currentTime.
        /// </summary>
        public float _delayTime;

        public List<Transform> cellObjects = new List<Transform>();

		/// <summary>
		/// Seconds for one full run. On each start a value of 0 is replaced with 1 before it is
		/// used as a divisor.
		/// </summary>
		public float m_sliceTime = 2.0f;

        /// <summary>
        /// Dissolve guide texture that initObjects applies; getSliceTexture or a subclass fills it.
        /// </summary>
        protected Texture2D _sliceTexture = null;
        /// <summary>
        /// Slice amount when fully shown; it stays 0 because nothing here changes it.
        /// </summary>
        private float _initSliceAmount = 0f;

        /// <summary>
        /// Never assigned, so _ReflectPower is always written as the float default 0.
        /// </summary>
        private float _defaultReflectPower;
        private float _currentSliceAmount;
        /// <summary>
        /// Time since the last timed start. It is also advanced while idle and is reset only by a
        /// start.
        /// </summary>
        private float _currentTime = 0;

        //动画完成回调函数
        public UIStatic.UIDelegate<object> callback4ShowCompleted;
        public UIStatic.UIDelegate<object> callback4HideCompleted;

        private int m_state = 0;//0:'default', 1:show, 2:hide

        //初始化某个物件
        public void initObjects()
        {
            Shader forceFieldShader = Shader.Find("Custom/DissolveForceField");

            if (cellObjects != null)
            {
                for (int i = cellObjects.Count, j = 0; j < i; j++)
                {
                    Transform transform = cellObjects[j];
                    Renderer renderer = transform.gameObject.renderer;

                    Material material = new Material(renderer.material);
                    material.shader = forceFieldShader;

                    material.SetTexture("_SliceGuide", _sliceTexture);

                    renderer.material = material;
                }
            }
        }

        /// <summary>
        /// Caches the first cell's _SliceGuide texture on first use, and later calls return that
        /// cache. The result is null when there are no cells or the texture is not a Texture2D.
        /// </summary>
        public Texture2D getSliceTexture()
        {
            if (null == _sliceTexture)
            {
                if (cellObjects.Count > 0)
                {
                    Transform transform = cellObjects[0];
                    Renderer renderer = transform.gameObject.renderer;

                    _sliceTexture = renderer.material.GetTexture("_SliceGuide") as Texture2D;
                }
            }

            return _sliceTexture;
        }

        /// <summary>
        /// While idle or still inside the delay, this only advances _currentTime. Otherwise it
        /// writes the current amount to every material before stepping it, so each frame shows the
        /// value from the previous frame's step.
        /// </summary>
        void Update()
        {
            if (m_state == 0 || _currentTime < _delayTime)
            {
                _currentTime += Time.deltaTime;
                return;
            }
            int count = cellObjects.Count;
            for (int i = 0; i < count; i++)
            {
                Transform cellTransform = cellObjects[i];
                Renderer cellRenderer = cellTransform.gameObject.renderer;

                cellRenderer.material.SetColor("_HoloColor", _defaultHoloColor);
                cellRenderer.material.SetColor("_RimColor", _defaultRimColor);
                cellRenderer.material.SetFloat("_RimPower", _defaultRimPower);
                cellRenderer.material.SetFloat("_SliceAmount", _currentSliceAmount);
                cellRenderer.material.SetFloat("_ReflectPower", _defaultReflectPower);
            }

            if (m_state == 1)
            {
                // Show counts down. The amount may pass _initSliceAmount by up to one step, and
                // the next frame clamps it and fires the callback.
                if (_currentSliceAmount > _initSliceAmount)
                {
                    _currentSliceAmount -= _sliceEachAmount * Time.deltaTime;
                }
                else
                {
                    _currentSliceAmount = _initSliceAmount;
                    m_state = 0;

                    if (callback4ShowCompleted != null)
                    {
                        callback4ShowCompleted(this);
                    }
                }
            }
            else if (m_state == 2)
            {
                // Hide counts up with the same one-step overshoot, then clamps to _endSliceAmount
                // and calls back.
                if (_currentSliceAmount < _endSliceAmount)
                {
                    _currentSliceAmount += _sliceEachAmount * Time.deltaTime;
                }
                else
                {
                    _currentSliceAmount = _endSliceAmount;
                    m_state = 0;

                    if (callback4HideCompleted != null)
                    {
                        callback4HideCompleted(this);
                    }
                }
            }
        }

        //需要执行动画的物体可以用这个函数
        public void doObjectsShowAnimation()
        {
            m_state = 1;
            _currentTime = 0;
            if (m_sliceTime == 0)
            {
                m_sliceTime = 1.0f;
            }
            // Example: (0.45 - 0) / 2 = 0.225 per second, so a default run lasts about two seconds
            // after the delay.
            _sliceEachAmount = (_endSliceAmount - _initSliceAmount) / m_sliceTime;
            _currentSliceAmount = _endSliceAmount;

            int count = cellObjects.Count;
            for (int i = 0; i < count; i++)
            {
                Transform cellTransform = cellObjects[i];
                Renderer cellRenderer = cellTransform.gameObject.renderer;

                cellRenderer.material.SetColor("_HoloColor", _defaultHoloColor);
                cellRenderer.material.SetColor("_RimColor", _defaultRimColor);
                cellRenderer.material.SetFloat("_RimPower", _defaultRimPower);
                cellRenderer.material.SetFloat("_SliceAmount", _currentSliceAmount);
                cellRenderer.material.SetFloat("_ReflectPower", _defaultReflectPower);
            }
        }
        
        public void doObjectsHideAnimation()
        {
            m_state = 2;
            _currentTime = 0;
            if (m_sliceTime == 0)
            {
                m_sliceTime = 1.0f;
            }
            _sliceEachAmount = (_endSliceAmount - _initSliceAmount) / m_sliceTime;
            // A literal 0, equal to _initSliceAmount since that field never changes.
            _currentSliceAmount = 0f;

            int count = cellObjects.Count;
            for (int i = 0; i < count; i++)
            {
                Transform cellTransform = cellObjects[i];
                Renderer cellRenderer = cellTransform.gameObject.renderer;
                
                cellRenderer.material.SetColor("_HoloColor", _defaultHoloColor);
                cellRenderer.material.SetColor("_RimColor", _defaultRimColor);
                cellRenderer.material.SetFloat("_RimPower", _defaultRimPower);
                cellRenderer.material.SetFloat("_SliceAmount", _currentSliceAmount);
                cellRenderer.material.SetFloat("_ReflectPower", _defaultReflectPower);
            }
        }

        /// <summary>
        /// Writes 0 straight away. Resetting the state cancels any timed run in progress, and the
        /// callback fires synchronously inside this call.
        /// </summary>
        public void doObjectsShowAnimationImmediately()
        {
            int count = cellObjects.Count;
            for (int i = 0; i < count; i++)
            {
                Transform cellTransform = cellObjects[i];
                Renderer cellRenderer = cellTransform.gameObject.renderer;

                cellRenderer.material.SetColor("_HoloColor", _defaultHoloColor);
                cellRenderer.material.SetColor("_RimColor", _defaultRimColor);
                cellRenderer.material.SetFloat("_RimPower", _defaultRimPower);
                cellRenderer.material.SetFloat("_SliceAmount", 0.0f);
                cellRenderer.material.SetFloat("_ReflectPower", _defaultReflectPower);
            }

            m_state = 0;
            if (callback4ShowCompleted != null)
            {
                callback4ShowCompleted(this);
            }
        }

        /// <summary>
        /// Writes _endSliceAmount straight away, cancels any timed run, and calls back
        /// synchronously.
        /// </summary>
        public void doObjectsHideAnimationImmediately()
        {
            int count = cellObjects.Count;
            for (int i = 0; i < count; i++)
            {
                Transform cellTransform = cellObjects[i];
                Renderer cellRenderer = cellTransform.gameObject.renderer;

                cellRenderer.material.SetColor("_HoloColor", _defaultHoloColor);
                cellRenderer.material.SetColor("_RimColor", _defaultRimColor);
                cellRenderer.material.SetFloat("_RimPower", _defaultRimPower);
                cellRenderer.material.SetFloat("_SliceAmount", _endSliceAmount);
                cellRenderer.material.SetFloat("_ReflectPower", _defaultReflectPower);
            }

            m_state = 0;
            if (callback4HideCompleted != null)
            {
                callback4HideCompleted(this);
            }
        }
    }
}

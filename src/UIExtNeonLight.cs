/*
 * Flashes a row of light sprites in sequence, each through its own TweenAlpha, with timing
 * advanced by update from Unity's Update. Sprites, tweens, the default flash curve, the active
 * configuration and the cursor lists are built when the wrapper is created. The active settings
 * live in the m_config fields and are copied either from the public fields or from an
 * UIExtNeonLightAniData. In animation mode, the entries of animationDatas are applied in turn,
 * each for its own delay and duration. Each cursor holds an elapsed time, a step number and a
 * direction; every time interval elapses, it advances one step and starts the tween of the light
 * that step maps to.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIExtNeonLight : UIWrapper
{
    public UIAtlas atlas = null;
    public string spriteName = string.Empty;
    /// <summary>
    /// The number of lights created. The first entries come from customSprites when present, and
    /// the rest are built from atlas and spriteName.
    /// </summary>
    public int lightCount = 0;
    public float lightGap = 0;

    /// <summary>
    /// More than 1 runs that many fixed cursors offset by threadInterval. Exactly 1 spawns a new
    /// cursor every threadInterval and drops cursors that run off the end. 0 uses a single cursor
    /// held in the m_currentThreadInterval fields.
    /// </summary>
    public int threadCount = 1;
    /// <summary>
    /// When above 1, each step lights this many consecutive lights, wrapping around the row.
    /// </summary>
    public int abreastCount = 1;
    /// <summary>
    /// The rise and fall time of one flash. One flash lasts flashRoundSpeed * 2 + flashStay.
    /// </summary>
    public float flashRoundSpeed = 0;
    public float flashStay = 0;
    public bool reverse = false;
    public bool pingpong = false;
    public bool fromCenter = false;
    public float threadInterval = 0;
    public float interval = 0;

    public List<UIExtNeonLightAniData> animationDatas = new List<UIExtNeonLightAniData>();

    public List<UISpriteWrapper> customSprites = new List<UISpriteWrapper>();

    protected AnimationCurve m_defaultFlashCurve = null;

    protected int m_configThreadCount = 0;
    protected float m_configThreadInterval = 0;
    protected float m_configInterval = 0;
    protected bool m_configReverse = false;
    protected bool m_configPingpong = false;
    protected bool m_configFromCenter = false;
    protected int m_configAbreastCount = 1;
    protected float m_configFlashDuration = 0;
    protected AnimationCurve m_configFlashCurve = null;

    protected bool m_running = false;
    /// <summary>
    /// Parallel lists, one entry per cursor: elapsed time since the last step, step number (1-based
    /// light position, 0 before the first step), and direction (+1 or -1).
    /// </summary>
    protected List<float> m_threadIntervalCells = new List<float>();
    protected List<int> m_threadIntervalNums = new List<int>();
    protected List<int> m_threadIntervalDirs = new List<int>();
    /// <summary>
    /// The single cursor for threadCount 0. For the other modes, update also uses these fields as
    /// scratch copies of each list entry.
    /// </summary>
    protected float m_currentThreadIntervalCell = 0;
    protected int m_currentThreadIntervalNum = 0;
    protected int m_currentThreadIntervalDir = 1;

    protected List<TweenAlpha> m_lightTweens = new List<TweenAlpha>();
    protected List<UISpriteWrapper> m_lightSprites = new List<UISpriteWrapper>();

    protected bool m_animationMode = false;
    protected int m_currentAnimationIndex = 0;
    protected UIExtNeonLightAniData m_currentAnimationData = null;

    protected override void onInit()
    {
        base.onInit();
    }

    protected override void onInitWrapperCreate()
    {
        base.onInitWrapperCreate();

        //init lights

        UISpriteWrapper spr = null;
        TweenAlpha tweeen = null;
        for( int i = 0, count = lightCount; i < count; ++i )
        {
            // Custom sprites are used as they are and are not repositioned or added as children.
            if( i < customSprites.Count )
            {
                spr = customSprites[i];
            }
            else
            {
                spr = UIWrapperCreator.instance.createUISpriteWrapper( gameObject, UIBasicSprite.Type.Simple, atlas, spriteName, true, UIWidget.Pivot.TopLeft );
                // Top-left pivot plus this x lays the created sprites out left to right, with
                // lightGap between them.
                spr.x = ( spr.width + lightGap ) * i;
                addChild( spr, true );
            }

            m_lightSprites.Add( spr );

            tweeen = spr.GetComponent<TweenAlpha>();
            // An existing TweenAlpha is reused without touching its from and to values. Its
            // duration and curve are overwritten by initConfigInfos below.
            if( tweeen == null )
            {
                tweeen = spr.gameObject.AddComponent<TweenAlpha>();
                tweeen.ignoreTimeScale = true;
                tweeen.duration = getDefaultFlashDuration();
                tweeen.from = 0;
                tweeen.to = 1;
                tweeen.delay = 0;
            }
            tweeen.ResetToBeginning();
            // Tweens start rewound and disabled, so no light shows until a cursor reaches it.
            tweeen.enabled = false;
            m_lightTweens.Add( tweeen );
        }

        initDefaultFlashCurve();

        //init dynamic params

        initConfigInfos( null );

        initThreadInfos();
    }

    public float getDefaultFlashDuration()
    {
        return flashRoundSpeed * 2 + flashStay;
    }

    public AnimationCurve getDefaultFlashCurve()
    {
        initDefaultFlashCurve();
        return m_defaultFlashCurve;
    }

    protected void initDefaultFlashCurve()
    {
        // Built only once. Changing flashRoundSpeed or flashStay afterwards does not change the
        // cached curve.
        if( m_defaultFlashCurve == null )
        {            
            m_defaultFlashCurve = AnimationCurve.Linear( 0, 0, 1, 0 );
            if( flashStay > 0 )
            {
                float time = 0;
                // For example, flashRoundSpeed 0.2 and flashStay 0.6 give a duration of 1.0 and
                // time 0.2. The curve then reaches 1 at 0.2 and 0.8 of the flash, and is 0 at both
                // ends. Without a stay, it has a single peak at the midpoint.
                time = flashRoundSpeed / getDefaultFlashDuration();
                m_defaultFlashCurve.AddKey( time, 1 );     
                m_defaultFlashCurve.AddKey( 1 - time, 1 );
            }
            else
            {                     
                m_defaultFlashCurve.AddKey( 0.5f, 1 );
            }
        }
    }

    protected void initConfigInfos( UIExtNeonLightAniData aniData )
    {
        if( aniData != null )
        {           
            m_configInterval = aniData.interval;
            m_configPingpong = aniData.pingpong;
            m_configReverse = aniData.reverse;
            m_configFromCenter = aniData.fromCenter;
            m_configThreadCount = aniData.threadCount;
            m_configThreadInterval = aniData.threadInterval;
            m_configAbreastCount = aniData.abreastCount;
            m_configFlashDuration = aniData.getFlashDuration();
            m_configFlashCurve = aniData.getFlashCurve();
        }
        else
        {
            m_configInterval = interval;
            m_configPingpong = pingpong;
            m_configReverse = reverse;
            m_configFromCenter = fromCenter;
            m_configThreadCount = threadCount;
            m_configThreadInterval = threadInterval;
            m_configAbreastCount = abreastCount;
            m_configFlashDuration = getDefaultFlashDuration();
            m_configFlashCurve = getDefaultFlashCurve();
        }

        // Only the tween duration and curve are pushed to the lights. The other settings take
        // effect through update and resetThreadInfos.
        int count = m_lightTweens.Count;
        for( int i = 0; i < count; ++i )
        {            
            m_lightTweens[i].duration = m_configFlashDuration;
            m_lightTweens[i].animationCurve = m_configFlashCurve;
        }
    }

    protected void initThreadInfos()
    {
        m_threadIntervalCells.Clear();
        m_threadIntervalNums.Clear();
        m_threadIntervalDirs.Clear();

        // A thread count of 0 or less leaves all three lists empty.
        if( m_configThreadCount > 0 )
        {
            while( m_threadIntervalCells.Count < m_configThreadCount )
            {
                m_threadIntervalCells.Add( 0 );
            }

            while( m_threadIntervalNums.Count < m_configThreadCount )
            {
                m_threadIntervalNums.Add( 0 );
            }

            while( m_threadIntervalDirs.Count < m_configThreadCount )
            {
                m_threadIntervalDirs.Add( 1 );
            }
        }
    }

    public void start()
    {
        // A plain run already in progress is left alone. A run in animation mode is stopped here
        // and restarted as a plain run, because stop clears animation mode.
        if( !m_animationMode && m_running )
        {
            return;
        }

        stop();
        m_running = true;

        initThreadInfos();
        resetThreadInfos();

        m_currentAnimationIndex = 0;
        m_currentAnimationData = null;
    }

    public void startAnimation()
    {
        // The first update picks animationDatas[0], because m_currentAnimationData is cleared
        // below.
        if( m_animationMode && m_running )
        {
            return;
        }

        stop();
        m_animationMode = true;
        m_running = true;

        initThreadInfos();
        resetThreadInfos();

        m_currentAnimationIndex = 0;
        m_currentAnimationData = null;
    }

    public void stopAnimation()
    {
        // Restores the settings from the public fields. This runs from stop, so stopping also
        // leaves animation mode.
        if( !m_animationMode )
        {
            return;
        }

        initConfigInfos( null );
        initThreadInfos();
        resetThreadInfos();

        m_animationMode = false;
    }

    public void stop( bool needReset = true )
    {
        // Does nothing when not running. With needReset false, lights already flashing are allowed
        // to finish.
        if( !m_running )
        {
            return;
        }

        m_running = false;

        stopAnimation();
        if( needReset )
        {
            reset();
        }
    }

    public void reset()
    {
        resetTweens();
    }

    protected void resetTweens()
    {
        int count = m_lightTweens.Count;
        for( int i = 0; i < count; ++i )
        {
            m_lightTweens[i].ResetToBeginning();
            m_lightTweens[i].enabled = false;
        }
    }

    public void resetAll()
    {
        // Re-applies the public-field settings and rewinds the cursors and all tweens without
        // changing the running or animation state.
        initConfigInfos( null );
        initThreadInfos();
        resetThreadInfos();
        reset();
    }

    protected void resetThreadInfos()
    {
        m_currentThreadIntervalCell = 0;
        m_currentThreadIntervalNum = 0;
        m_currentThreadIntervalDir = 1;

        if( m_configThreadCount > 1 )
        {
            for( int i = 0; i < m_configThreadCount; ++i )
            {               
                // Staggers the fixed cursors so each fires threadInterval after the previous one.
                // For example, with interval 0.1 and threadInterval 0.5, the start values are 0.1,
                // -0.4 and -0.9: cursor 0 fires on the first update, cursor 1 after 0.5 s more,
                // and cursor 2 after 1.0 s.
                m_threadIntervalCells[i] = -i * m_configThreadInterval + m_configInterval;
                m_threadIntervalNums[i] = 0;
                m_threadIntervalDirs[i] = 1;
            }
        }
        else if( m_configThreadCount == 1 )
        {
            // In spawning mode, the run restarts with a single cursor.
            while( m_threadIntervalCells.Count > 1 )
            {
                m_threadIntervalCells.RemoveAt( m_threadIntervalCells.Count - 1 );
            }

            while( m_threadIntervalNums.Count > 1 )
            {
                m_threadIntervalNums.RemoveAt( m_threadIntervalNums.Count - 1 );
            }

            while( m_threadIntervalDirs.Count > 1 )
            {
                m_threadIntervalDirs.RemoveAt( m_threadIntervalDirs.Count - 1 );
            }
        }
    }

    public void update( float deltaTime )
    {
        if( !m_running )
        {
            return;
        }

        if( m_animationMode )
        {
            // A new entry is picked on the frame after the previous one ends. An index past the
            // end wraps to 0, so the entries loop.
            if( m_currentAnimationData == null )
            {
                if( m_currentAnimationIndex < 0 )
                {
                    m_currentAnimationIndex = 0;
                }
                else if( m_currentAnimationIndex >= animationDatas.Count )
                {
                    m_currentAnimationIndex = 0;
                }

                m_currentAnimationData = animationDatas[m_currentAnimationIndex];

                if( m_currentAnimationData.resetAllLights )
                {
                    resetTweens();
                }

                initConfigInfos( m_currentAnimationData );
                initThreadInfos();
                resetThreadInfos();

                m_currentAnimationData.resetTime();
            }
            else
            {
                // While the entry's delay is still counting, the whole update returns here, so no
                // cursor moves.
                if(!m_currentAnimationData.addTime( deltaTime ) )
                {
                    return;
                }

                if( m_currentAnimationData.timeIsOver() )
                {
                    // The cursors still advance on this frame with the ending entry's settings.
                    // The next entry takes over on the next call.
                    m_currentAnimationData = null;
                    ++m_currentAnimationIndex;
                }
            }
        }

        if( m_configThreadCount > 1 )
        {
            for( int i = 0; i < m_configThreadCount; ++i )
            {
                m_currentThreadIntervalCell = m_threadIntervalCells[i];
                m_currentThreadIntervalNum = m_threadIntervalNums[i];
                m_currentThreadIntervalDir = m_threadIntervalDirs[i];

                updateOneThread( deltaTime, m_configInterval, ref m_currentThreadIntervalCell, ref m_currentThreadIntervalNum, ref m_currentThreadIntervalDir, true );

                m_threadIntervalCells[i] = m_currentThreadIntervalCell;
                m_threadIntervalNums[i] = m_currentThreadIntervalNum;
                m_threadIntervalDirs[i] = m_currentThreadIntervalDir;
            }
        }
        else if( m_configThreadCount == 1 )
        {
            // Only the cursor at index 0 loops at the end. Older cursors run once to the end.
            // reachEnd keeps the result of the last, oldest cursor, which is the one removed
            // below.
            bool reachEnd = false;

            int count = m_threadIntervalCells.Count;
            for( int i = 0; i < count; ++i )
            {
                m_currentThreadIntervalCell = m_threadIntervalCells[i];
                m_currentThreadIntervalNum = m_threadIntervalNums[i];
                m_currentThreadIntervalDir = m_threadIntervalDirs[i];

                if( i == 0 )
                {
                    updateOneThread( deltaTime, m_configInterval, ref m_currentThreadIntervalCell, ref m_currentThreadIntervalNum, ref m_currentThreadIntervalDir, true );
                }
                else
                {
                    reachEnd = updateOneThread( deltaTime, m_configInterval, ref m_currentThreadIntervalCell, ref m_currentThreadIntervalNum, ref m_currentThreadIntervalDir, false );
                }

                m_threadIntervalCells[i] = m_currentThreadIntervalCell;
                m_threadIntervalNums[i] = m_currentThreadIntervalNum;
                m_threadIntervalDirs[i] = m_currentThreadIntervalDir;
            }

            // A new cursor is spawned at the front once the current front cursor has covered
            // threadInterval. For example, with interval 0.1 and threadInterval 0.3, this happens
            // after its third step. The previous front cursor then stops looping.
            if( m_threadIntervalCells.Count <= 0
                || ( m_threadIntervalNums[0] * m_configInterval + m_threadIntervalCells[0] ) >= m_configThreadInterval )
            {
                m_threadIntervalCells.Insert( 0, 0 );
                m_threadIntervalNums.Insert( 0, 0 );
                m_threadIntervalDirs.Insert( 0, 1 );
            }

            if( reachEnd )
            {
                m_threadIntervalCells.RemoveAt( m_threadIntervalCells.Count - 1 );
                m_threadIntervalNums.RemoveAt( m_threadIntervalNums.Count - 1 );
                m_threadIntervalDirs.RemoveAt( m_threadIntervalDirs.Count - 1 );
            }
        }
        else
        {
            updateOneThread( deltaTime, m_configInterval, ref m_currentThreadIntervalCell, ref m_currentThreadIntervalNum, ref m_currentThreadIntervalDir, true );
        }
    }

    protected bool updateOneThread( float deltaTime, float currentInterval, ref float intervalCell, ref int intervalNum, ref int intervalDir, bool resetOnEnd )
    {
        // At most one step is taken per call. If deltaTime exceeds the interval, the leftover
        // stays in intervalCell and triggers another step on the next call.
        intervalCell += deltaTime;
        if( intervalCell >= currentInterval )
        {
            // A non-looping cursor parked past the end reports true here without advancing, which
            // tells update it can be removed.
            if( isOverEnd( intervalNum ) )
            {
                return true;
            }

            intervalCell -= currentInterval;
            intervalNum += intervalDir;

            // Step numbers are 1-based, so step 1 lights index 0 before the reverse, centre and
            // abreast mapping is applied.
            int index = intervalNum - 1;
            tweenLightAt( index );

            if( isEnd( intervalNum ) )
            {
                // A looping cursor either turns back (pingpong) or restarts from step 0. For
                // example, 4 lights with pingpong run steps 1,2,3,4,3,2,1,2…, so the end lights
                // flash once per bounce.
                if( resetOnEnd )
                {
                    if( m_configPingpong )
                    {
                        if( intervalDir > 0 )
                        {
                            intervalDir = -intervalDir;
                        }
                    }
                    else
                    {
                        intervalNum = 0;
                    }
                }
                else
                {
                    // A non-looping cursor is pushed past the end, so its next firing reports
                    // over-end.
                    intervalNum = m_lightTweens.Count + 1;
                }
            }
            else if( intervalNum <= 1 )
            {
                if( resetOnEnd && m_configPingpong && intervalDir < 0 )
                {
                    intervalDir = -intervalDir;
                }
            }
        }
        return false;
    }

    protected bool isEnd( int num )
    {        
        if( m_configFromCenter )
        {
            // From the centre, the sequence is half as long, rounded up. For example, 5 lights end
            // at step 3.
            int countHalf = Mathf.CeilToInt( m_lightTweens.Count / 2f );
            if( num >= countHalf )
            {
                return true;
            }
        }
        else if( num >= m_lightTweens.Count )
        {
            return true;
        }
        return false;
    }

    protected bool isOverEnd( int num )
    {       
        if( m_configFromCenter )
        {
            int countHalf = Mathf.CeilToInt( m_lightTweens.Count / 2f );
            // Uses > where isEnd uses >=, so only a cursor pushed beyond the end counts as
            // finished.
            if( num > countHalf )
            {
                return true;
            }
        }
        else if( num > m_lightTweens.Count )
        {
            return true;
        }
        return false;
    }

    protected void tweenLightAt( int index )
    {
        // The abreast mode takes precedence and ignores reverse and fromCenter. For example, with
        // 5 lights, abreast 3 and index 4, the lights lit are 4, 0 and 1.
        if( m_configAbreastCount > 1 )
        {
            for( int i = 0; i < m_configAbreastCount; ++i )
            {
                if( index >= m_lightTweens.Count )
                {
                    index -= m_lightTweens.Count;
                }
                if( index < 0 )
                {
                    index = m_lightTweens.Count + index;
                }

                tweenLightDirectlyAt( index );
                ++index;
            }
        }
        else if( m_configFromCenter )
        {
            // Reverse from the centre lights pairs from the ends inward. For example, with 5
            // lights, index 0 lights 0 and 4, and index 2 lights light 2 twice.
            if( m_configReverse )
            {
                tweenLightDirectlyAt( index );
                tweenLightDirectlyAt( m_lightTweens.Count - 1 - index );
            }
            else
            {
                // The pairs spread outward from the middle. For example, with 6 lights (half 3),
                // index 0 lights 2 and 3, and index 2 lights 0 and 5. With 5 lights (half 2),
                // index 0 lights light 2 twice.
                int half = (int)( m_lightTweens.Count / 2f );
                tweenLightDirectlyAt( m_lightTweens.Count - 1 - half - index );
                tweenLightDirectlyAt( half + index );
            }           
        }
        else
        {
            if( m_configReverse )
            {
                index = m_lightTweens.Count - 1 - index;
            }
            tweenLightDirectlyAt( index );
        }
    }

    protected void tweenLightDirectlyAt( int index )
    {
        // Out-of-range indexes are ignored.
        if( index < 0 || index >= m_lightTweens.Count )
        {
            return;
        }

        // Rewinding before playing restarts a light that is still mid-flash.
        m_lightTweens[index].ResetToBeginning();
        m_lightTweens[index].PlayForward();
    }

    protected override void onDispose( bool destroy )
    {
        base.onDispose( destroy );

        // Every light sprite is handed to the helper, custom sprites included, with the destroy
        // flag passed through.
        UIWrapperHelper.instance.dispose<UISpriteWrapper>( m_lightSprites, false, destroy, true );

        atlas = null;
    }

    public void setSpriteAlpha(int index ,float alpha)
    {
        if( index < 0 || index >= m_lightSprites.Count )
        {
            return;
        }

        m_lightSprites[index].localAlpha = alpha;
    }
	
	void Update()
    {
        // Sequence timing follows Time.deltaTime, which is scaled by Time.timeScale, while tweens
        // added by this class ignore the time scale.
        update( Time.deltaTime );
	}
}

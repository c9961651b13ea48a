/*
 * Runs a timed, shader-driven block transition on the material of a UIShaderWrapper. A print or
 * play call picks a UIBlocksData entry by index, or the inspector defaults when none matches. It
 * then chooses a shader from the animation type's name and whether a snapshot exists, and picks a
 * per-type updater. While enabled, Update advances the clock. The first step after each call
 * pushes _Color and the updater's fixed parameters, and every step writes a curve-shaped _Percent.
 * Reaching the total time calls complete, which disables the component. m_playing and m_reverse
 * make a repeated call in the same direction a no-op unless forced.
 */
using UnityEngine;
using LitJson;

public class UIBlocks : MonoBehaviour, IUIAnimationAssist {
    public enum AnimationType {
        Alpha,
        Window,
        WallHorizon,
        WallVertical,
        TileHorizon,
        TileVertical,
        TileSlash,
        Side,
        TileCircle,
    }

    /// <summary>
    /// Shared by every UIBlocks instance and set in Awake to the last valid index of
    /// blocksDataList, so the instance that woke most recently decides the range used by
    /// randomAnimation and getFinalAnimation.
    /// </summary>
    private static int totalBlocks = 0;

    public UIShaderWrapper uiTexture;
    public Shader defaultShader;

    /// <summary>
    /// When non-null at prepare time, this selects the "(Texture)" shader variant and becomes the
    /// material's main texture; otherwise _MainTex is cleared.
    /// </summary>
    public RenderTexture snapshot;
    public Color blocksDefaultColor = Color.black;
    /// <summary>
    /// Fallback values used by prepareBlocksInner when the requested index has no UIBlocksData
    /// entry.
    /// </summary>
    public float blocksDefaultTimeTotal = 0f;
    public float blocksDefaultSpeed = 0f;
    public float blocksDefaultInterval = 0f;
    public Vector2 blocksDefaultCellSize = Vector2.zero;
    public int blocksDefaultDirection = 0;
    public float blocksDefaultScale = 0.8f;
    public AnimationCurve blocksDefaultCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);

    public UIBlocksData[] blocksDataList;

    public const string SHADER_NAME = "Custom/UI/Blocks {0}";
    public const string SHADER_NAME_WITH_TEXTURE = "Custom/UI/Blocks {0} (Texture)";

    private Material m_blocksMaterial;

    private float m_blocksTimeCount;
    /// <summary>
    /// Length of a run in seconds, normally the data's blocksTimeTotal plus blocksSpeed, e.g. 1.0 +
    /// 0.5 = 1.5, unless a play overload passes its own total.
    /// </summary>
    private float m_blocksTimeTotal;
    private float m_blocksSpeed;
    private float m_blocksInterval;
    private int m_blocksColumn;
    private int m_blocksRow;
    private int m_blocksCount;
    private int m_blocksMainDirection;
    private int m_blocksSubDirection;
    private float m_blocksScale;
    private Color m_blocksColor = Color.black;
    private AnimationCurve m_blocksCurve;

    private bool m_playing = false;
    /// <summary>
    /// Together with m_playing this forms the guard at the top of every print and play call: a call
    /// whose direction matches the running one is ignored unless forced.
    /// </summary>
    private bool m_reverse = false;
    /// <summary>
    /// Cleared by each print or play so the next updateBlocks pushes _Color and the updater's
    /// one-time shader parameters; it is set true at the end of that update.
    /// </summary>
    private bool m_init = false;

    /// <summary>
    /// Per-type callback chosen by getUpdater and invoked from updateBlocks with the frame delta.
    /// </summary>
    private UIStatic.UIDelegate<float> m_blocksUpdater;


    public static int randomAnimation() {
        return RandomUtils.randomInt(0, totalBlocks);
    }

    public static int getFinalAnimation() {
        return totalBlocks;
    }

    void Awake() {
        if(uiTexture == null) {
            uiTexture = gameObject.GetComponent<UIShaderWrapper>();
        }

        if(uiTexture == null) {
            uiTexture = gameObject.AddComponent<UIShaderWrapper>();
        }

        m_blocksMaterial = uiTexture.getMaterial();

        // Stores the last valid index, e.g. 5 entries give 4.
        totalBlocks = blocksDataList.Length - 1;

        // Starts disabled so Update does nothing until a print or play call enables the component.
        enabled = false;
    }

    public float getTotalTime() {
        return m_blocksTimeTotal;
    }

    public void clearRender() {
    }

    public void showTexture() {
        if(uiTexture != null) {
            uiTexture.show();
        }
    }

    public void hideTexture() {
        if(uiTexture != null) {
            uiTexture.hide();
        }
    }

    public void setSnapshot(RenderTexture tex, int vw, int vh) {
        if(snapshot != tex) {
            snapshot = tex;
        }

        // Scales the wrapper's transform to the given size; the texture itself is bound only at
        // the next prepare.
        uiTexture.transform.localScale = new Vector3(vw, vh, 1);
    }

    /// <summary>
    /// Shows a flat colour by swapping to defaultShader and setting _Color directly, leaving timing
    /// and playing state untouched.
    /// </summary>
    public void print(Color color) {
        m_blocksMaterial.shader = defaultShader;
        m_blocksMaterial.SetColor("_Color", color);
    }

    /// <summary>
    /// Draws the start frame of an animation through the forced, zero-delta updateBlocks. If
    /// nothing was already playing, m_playing stays false, so Update's unforced calls return early
    /// and the frame holds. A total time of zero makes updatePercent call complete at once.
    /// </summary>
    public void print(int animationIndex, bool reverse = false, bool forced = false, bool constData = false) {
        if(!forced && m_playing && m_reverse == reverse) {
            return;
        }

        m_reverse = reverse;

        enabled = true;
        m_init = false;

        m_blocksTimeCount = 0f;

        prepareBlocks(animationIndex, constData);
        updateBlocks(0, true);
    }

    public void printEnd(int animationIndex, bool reverse = false, bool forced = false, bool constData = false) {
        if(!forced && m_playing && m_reverse == reverse) {
            return;
        }

        m_reverse = reverse;

        enabled = true;
        m_init = false;

        m_blocksTimeCount = 0f;

        prepareBlocks(animationIndex, constData);

        // Jumping the clock to the total makes updatePercent evaluate the curve at 1. Because the
        // count has reached the total, it also calls complete, leaving the final frame on screen.
        m_blocksTimeCount = m_blocksTimeTotal;
        updateBlocks(0, true);
    }

    /// <summary>
    /// Returns the run length in seconds, or 0 when the guard ignores the call. m_playing is set
    /// before prepareBlocks so that its unforced updateBlocks(0) applies the parameters and the
    /// first frame.
    /// </summary>
    public float play(int animationIndex, bool reverse = false, bool forced = false, bool constData = false) {
        if(!forced && m_playing && m_reverse == reverse) {
            return 0f;
        }

        m_playing = true;
        m_reverse = reverse;

        enabled = true;
        m_init = false;

        m_blocksTimeCount = 0f;

        prepareBlocks(animationIndex, constData);

        return m_blocksTimeTotal;
    }

    public float play(int animationIndex, Color col, bool reverse = false, bool forced = false, bool constData = false) {
        if(!forced && m_playing && m_reverse == reverse) {
            return 0f;
        }

        m_playing = true;
        m_reverse = reverse;

        enabled = true;
        m_init = false;

        m_blocksTimeCount = 0f;

        prepareBlocks(animationIndex, col, constData);

        return m_blocksTimeTotal;
    }

    /// <summary>
    /// Replaces the total time with timeTotal after the data is loaded, so blocksSpeed is not added
    /// to it.
    /// </summary>
    public void play(int animationIndex, float timeTotal, bool reverse = false, bool forced = false, bool constData = false) {
        if(!forced && m_playing && m_reverse == reverse) {
            return;
        }

        m_playing = true;
        m_reverse = reverse;

        enabled = true;
        m_init = false;

        m_blocksTimeCount = 0f;

        prepareBlocks(animationIndex, timeTotal, constData);
    }

    public void play(int animationIndex, float timeTotal, Color col, bool reverse = false, bool forced = false, bool constData = false) {
        if(!forced && m_playing && m_reverse == reverse) {
            return;
        }

        m_playing = true;
        m_reverse = reverse;

        enabled = true;
        m_init = false;

        m_blocksTimeCount = 0f;

        prepareBlocks(animationIndex, timeTotal, col, constData);
    }

    /// <summary>
    /// Stops Update and clears m_playing; the material keeps its last _Percent, so the current
    /// frame stays visible.
    /// </summary>
    public void complete() {
        enabled = false;
        m_playing = false;
    }

    public void close() {
        complete();
    }

    protected void prepareBlocks(int animationIndex, bool constData = false) {
        if(uiTexture == null) {
            return;
        }

        prepareBlocksInner(animationIndex, constData);

        updateBlocks(0f, false);
    }

    /// <summary>
    /// The colour is written after prepareBlocksInner so it overrides the data's blocksColor; the
    /// following updateBlocks pushes it as _Color while m_init is false.
    /// </summary>
    protected void prepareBlocks(int animationIndex, Color col, bool constData = false) {
        if(uiTexture == null) {
            return;
        }

        prepareBlocksInner(animationIndex, constData);

        m_blocksColor = col;

        updateBlocks(0f, false);
    }

    protected void prepareBlocks(int animationIndex, float timeTotal, bool constData = false) {
        if(uiTexture == null) {
            return;
        }

        prepareBlocksInner(animationIndex, constData);

        m_blocksTimeTotal = timeTotal;

        updateBlocks(0f, false);
    }

    protected void prepareBlocks(int animationIndex, float timeTotal, Color col, bool constData = false) {
        if(uiTexture == null) {
            return;
        }

        prepareBlocksInner(animationIndex, constData);

        m_blocksTimeTotal = timeTotal;
        m_blocksColor = col;

        updateBlocks(0f, false);
    }

    /// <summary>
    /// Copies one data entry, or the defaults, into the m_ fields and then binds shader and
    /// texture. The grid is the protected UI area divided by the cell size, rounded up: a width of
    /// 1280 with a cell width of 100 gives ceil(12.8) = 13 columns.
    /// </summary>
    protected void prepareBlocksInner(int animationIndex, bool constData = false) {
        UIBlocksData data = getBlocksData(animationIndex, constData);

        Shader targetShader = null;

        if(data != null) {
            // The lookup depends on whether a snapshot exists right now, so setSnapshot has to
            // come before play to get the textured variant.
            targetShader = getShader(data.type, snapshot != null);

            m_blocksSpeed = data.blocksSpeed;
            m_blocksInterval = data.blocksInterval;
            m_blocksColumn = Mathf.CeilToInt(TrueUIControllerCenter.instance.getUIProtectedWidth() / data.blocksCellSize.x);
            m_blocksRow = Mathf.CeilToInt(TrueUIControllerCenter.instance.getUIProtectedHeight() / data.blocksCellSize.y);
            m_blocksTimeTotal = data.blocksTimeTotal + m_blocksSpeed;
            m_blocksMainDirection = data.blocksMainDirection;
            m_blocksSubDirection = data.blocksSubDirection;
            m_blocksColor = data.blocksColor;
            m_blocksScale = data.blocksScale;
            m_blocksCurve = data.blocksCurve;

            m_blocksUpdater = getUpdater(data.type);

            // Only Window and Wall types set m_blocksCount here. Window uses columns for main
            // directions 0 and 1 and rows otherwise; other types keep the previous value.
            if(data.type == AnimationType.Window) {

                if(data.blocksMainDirection < 2) {
                    m_blocksCount = m_blocksColumn;
                } else {
                    m_blocksCount = m_blocksRow;
                }

            } else if(data.type == AnimationType.WallHorizon) {

                m_blocksCount = m_blocksColumn;

            } else if(data.type == AnimationType.WallVertical) {

                m_blocksCount = m_blocksRow;

            }
        } else {
            targetShader = defaultShader;

            m_blocksSpeed = blocksDefaultSpeed;
            m_blocksInterval = blocksDefaultInterval;
            m_blocksColumn = Mathf.CeilToInt(TrueUIControllerCenter.instance.getUIProtectedWidth() / blocksDefaultCellSize.x);
            m_blocksRow = Mathf.CeilToInt(TrueUIControllerCenter.instance.getUIProtectedHeight() / blocksDefaultCellSize.y);
            m_blocksTimeTotal = blocksDefaultTimeTotal + m_blocksSpeed;
            m_blocksMainDirection = blocksDefaultDirection;
            m_blocksSubDirection = blocksDefaultDirection;
            m_blocksCount = blocksDefaultDirection;
            m_blocksColor = blocksDefaultColor;
            m_blocksScale = blocksDefaultScale;
            m_blocksCurve = blocksDefaultCurve;
            m_blocksUpdater = blocksDefaultUpdater;
        }

        m_blocksMaterial.shader = targetShader;
        // The texture is bound here rather than in setSnapshot, and _MainTex is cleared only when
        // the shader declares it.
        if(snapshot != null) {
            m_blocksMaterial.mainTexture = snapshot;
        } else if(m_blocksMaterial.HasProperty("_MainTex")) {
            m_blocksMaterial.mainTexture = null;
        }
    }

    /// <summary>
    /// Builds the shader name from the enum's name, e.g. TileSlash with a texture gives
    /// "Custom/UI/Blocks TileSlash (Texture)", and falls back to defaultShader when Shader.Find
    /// returns null.
    /// </summary>
    protected Shader getShader(AnimationType type, bool includeTexture) {
        Shader tmpShader = null;

        if(includeTexture) {
            tmpShader = Shader.Find(string.Format(SHADER_NAME_WITH_TEXTURE, type.ToString()));
        } else {
            tmpShader = Shader.Find(string.Format(SHADER_NAME, type.ToString()));
        }

        if(tmpShader == null) {
            return defaultShader;
        } else {
            return tmpShader;
        }
    }

    /// <summary>
    /// Alpha and Side have no branch and get the empty default updater. Each Horizon/Vertical pair
    /// shares one updater, so the pair differs only by shader and, for walls, by count.
    /// </summary>
    protected UIStatic.UIDelegate<float> getUpdater(AnimationType type) {
        if(type == AnimationType.Window) {
            return blocksWindowUpdater;
        } else if(type == AnimationType.WallHorizon || type == AnimationType.WallVertical) {
            return blocksWallUpdater;
        } else if(type == AnimationType.TileHorizon || type == AnimationType.TileVertical) {
            return blocksTileUpdater;
        } else if(type == AnimationType.TileSlash) {
            return blocksTileSlashUpdater;
        } else if(type == AnimationType.TileCircle) {
            return blocksTileCircleUpdater;
        }

        return blocksDefaultUpdater;
    }

    /// <summary>
    /// An absent or empty list, or an out-of-range index, returns null, which sends
    /// prepareBlocksInner down its default branch.
    /// </summary>
    protected UIBlocksData getBlocksData(int index, bool constData = false) {
        if(blocksDataList == null || blocksDataList.Length <= 0) {
            return null;
        }

        if(index < 0 || index >= blocksDataList.Length) {
            return null;
        }

        return blocksDataList[index];
    }

    /// <summary>
    /// One animation step; unforced calls run only while m_playing. The first step after a prepare
    /// writes _Color and lets the updater push its fixed parameters, then time and _Percent
    /// advance.
    /// </summary>
    protected void updateBlocks(float deltaTime, bool forced=false) {
        if(uiTexture == null) {
            return;
        }

        if(!forced && !m_playing) {
            return;
        }

        if(!m_init) {
            if(m_blocksMaterial.HasProperty("_Color")) {
                m_blocksMaterial.SetColor("_Color", m_blocksColor);
            }
        }

        if(m_blocksUpdater != null) {
            m_blocksUpdater(deltaTime);
        }

        updatePercent(deltaTime);

        m_init = true;
    }

    void Update() {
        updateBlocks(Time.deltaTime);
    }

    protected void blocksDefaultUpdater(float deltaTime) {
    }

    /// <summary>
    /// Parameters are written once per run, while m_init is false; per-frame progress reaches the
    /// shader only through _Percent.
    /// </summary>
    protected void blocksWindowUpdater(float deltaTime) {
        if(!m_init) {
            m_blocksMaterial.SetFloat("_Speed", m_blocksSpeed);
            m_blocksMaterial.SetInt("_Count", m_blocksCount);
            m_blocksMaterial.SetInt("_Dir", m_blocksMainDirection);
        }
    }

    protected void blocksWallUpdater(float deltaTime) {
        if(!m_init) {
            m_blocksMaterial.SetFloat("_Speed", m_blocksSpeed);
            m_blocksMaterial.SetInt("_Count", m_blocksCount);
            m_blocksMaterial.SetInt("_Dir", m_blocksMainDirection);
            m_blocksMaterial.SetFloat("_Scale", m_blocksScale);
        }
    }

    protected void blocksTileUpdater(float deltaTime) {
        if(!m_init) {
            m_blocksMaterial.SetFloat("_Speed", m_blocksSpeed);
            m_blocksMaterial.SetInt("_Column", m_blocksColumn);
            m_blocksMaterial.SetInt("_Row", m_blocksRow);
            m_blocksMaterial.SetInt("_Dir", m_blocksMainDirection);
            m_blocksMaterial.SetFloat("_Scale", m_blocksScale);
        }
    }

    /// <summary>
    /// Slash is the only type that sends two directions: the main one as _HDir and the sub one as
    /// _VDir.
    /// </summary>
    protected void blocksTileSlashUpdater(float deltaTime) {
        if(!m_init) {
            m_blocksMaterial.SetFloat("_Speed", m_blocksSpeed);
            m_blocksMaterial.SetInt("_Column", m_blocksColumn);
            m_blocksMaterial.SetInt("_Row", m_blocksRow);
            m_blocksMaterial.SetInt("_HDir", m_blocksMainDirection);
            m_blocksMaterial.SetInt("_VDir", m_blocksSubDirection);
            m_blocksMaterial.SetFloat("_Scale", m_blocksScale);
        }
    }

    protected void blocksTileCircleUpdater(float deltaTime) {
        if(!m_init) {
            m_blocksMaterial.SetFloat("_Speed", m_blocksSpeed);
            m_blocksMaterial.SetInt("_Column", m_blocksColumn);
            m_blocksMaterial.SetInt("_Row", m_blocksRow);
            m_blocksMaterial.SetInt("_Dir", m_blocksMainDirection);
            m_blocksMaterial.SetFloat("_Scale", m_blocksScale);
        }
    }

    /// <summary>
    /// Maps elapsed time to _Percent: the time ratio, then the curve (inverted when reversed),
    /// clamped to 0..1, then stretched by 1 + speed. With total 1.5, speed 0.5 and a linear curve,
    /// 0.75 s gives 0.5, which becomes 0.75; at the end 1 becomes 1.5.
    /// </summary>
    protected void updatePercent(float deltaTime) {
        m_blocksTimeCount += deltaTime;

        // A total of zero or less gives a ratio of 0 instead of dividing by zero, and the check
        // below then completes at once.
        float percent = ((m_blocksTimeTotal > 0f) ? m_blocksTimeCount / m_blocksTimeTotal : 0f);
        percent = (m_reverse ? 1f - m_blocksCurve.Evaluate(percent) : m_blocksCurve.Evaluate(percent));

        if(percent > 1f) {
            percent = 1f;
        } else if(percent < 0f) {
            percent = 0f;
        }

        if(m_blocksSpeed > 0f) {
            percent *= 1f + m_blocksSpeed;
        }

        m_blocksMaterial.SetFloat("_Percent", percent);

        // Completion is checked after _Percent is written, so the last frame reaches the shader
        // before the component disables.
        if(m_blocksTimeCount >= m_blocksTimeTotal) {
            complete();
        }
    }
}

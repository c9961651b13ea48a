/*
 * Animates a vertically scrolling reel of reelCount visible cells plus one spare above them. Each
 * cell is a sprite whose name is built from reelImagePrefix and an id from a generated list. ready
 * or start computes the number of rounds and fills that list. Each frame the sprites slide down by
 * a fraction of a cell, and after every full roundDuration the bottom sprite moves to the top and
 * the list shifts by one id. After the last round, end starts a short dip-and-return settle, then
 * the reel stops in place and listeners get onUIExtReelComplete.
 */
using UnityEngine;
using System.Collections.Generic;

/// 轮子
public class UIExtReel : UIPureEventWrapper<IUIExtReelEventListener>
{
	public UIAtlas atlas;					// 图集
	public string reelImagePrefix = string.Empty;		// 轮子图片前缀
	public int reelCount = 3;			// 轮子图片数量
	public int reelImageIdFrom;			// 轮子图片Id范围:开始
	public int reelImageIdTo;			// 轮子图片Id范围:结束
	public float cellWidth;				// 每个单元的宽度
	public float cellHeight;			// 每个单元的高度
	public float roundDuration;			// 一轮轮子所需的时间
	public float duration;				// 轮子运行的时间
	public float endingDuration;		// 轮子结束时自动滚动制结果位置的时间

	public string audioId_running = string.Empty; // 轮子运转的音频
	public string audioId_complete = string.Empty; // 轮子结束的音频

	private bool m_ready;
	private bool m_running;				// 当前是否处于运行状态
	private int m_round;				// 轮子循环次数
	private int m_roundCount;			// 当前已经循环次数
	private float m_roundTimeCount;		// 本轮已经进行的时间

	private List<UISpriteWrapper> m_sprites = new List<UISpriteWrapper>();
	private List<int> m_imageIds = new List<int>();
	private int m_finalImageId;			// id最后定格的图片

	private bool m_ending;
	private float m_endingTimeCount;
	private float m_endingHalfDuration;
	private string m_audioKey = string.Empty;

	protected float getBaseY()
	{
		return cellHeight;
	}

	protected float getSptY(int index)
	{
		// Cells count down from y = cellHeight, each centred half a cell into its slot: with
		// cellHeight 100, cells 0 to 3 sit at 50, -50, -150 and -250, so cell 0 is the spare
		// above.
		return getBaseY() - cellHeight * index - cellHeight * 0.5f;
	}

	protected override void onInitWrapperCreate()
	{
		base.onInitWrapperCreate();

		//创建。其中一个放到最上方，用于此次轮子开始时出现在上方
		UISpriteWrapper sprite = null;
		int cellCount = reelCount + 1;	//要比真正显示出来的数量多一个，所以是reelCount+1
		for (int i = 0; i < cellCount; ++i) {
			sprite = UIWrapperCreator.instance.createUISpriteWrapper(
				gameObject, UIBasicSprite.Type.Simple,
				atlas, string.Empty, true, UIWidget.Pivot.Center, 0);
			// Positions are rounded to whole units here, while reset later assigns the unrounded
			// getSptY values.
			sprite.x = (int)(cellWidth * 0.5f + 0.5f);
			sprite.y = (int)(getSptY(i) + 0.5f);
			m_sprites.Add(sprite);
			addChild(sprite, true);
		}
	}

	protected override void onInitWrapper()
	{
		base.onInitWrapper();

		if (string.IsNullOrEmpty(m_audioKey)) {
			// The key is built from the instance id, so each reel passes its own key to the audio
			// center.
			m_audioKey = string.Format("UIExtReel_{0}", GetInstanceID());
		}
	}

	/// 设置最后定格的图片
	public void setFinalImageId(int id)
	{
		m_finalImageId = id;
		// If ids already exist, the final id is written into them at once; with an empty list the
		// computed index is negative and nothing changes.
		applyFinalImageId();
	}

	/// 获取最后定格的图片
	public int getFinaleImageId()
	{
		return m_finalImageId;
	}

	/// 准备,准备好数据,等等一个update轮后开始滚动
	public void ready()
	{
		m_ready = true;
		m_running = false;
		m_ending = false;
		// Rounds are rounded up: duration 2 and roundDuration 0.3 give ceil(6.67) = 7 rounds.
		m_round = Mathf.CeilToInt(duration / roundDuration);
		m_roundCount = 0;
		m_roundTimeCount = 0f;
		generateImageIds();
		setReelContent();
	}

	/// 开始
	public void start()
	{
		if (m_running) {
			return;
		}

		m_running = true;
		m_ending = false;
		// When ready() ran first, its ids and sprite names are kept; otherwise they are generated
		// here.
		if (!m_ready) {
			m_round = Mathf.CeilToInt(duration / roundDuration);
			m_roundCount = 0;
			m_roundTimeCount = 0f;
			generateImageIds();
			setReelContent();
		}
		m_ready = false;
	}

	/// 停止
	public void stop(bool needReset = true)
	{
		if (!m_running) {
			return;
		}

		m_running = false;
		m_ending = false;
		m_ready = false;
		m_roundCount = 0;
		m_roundTimeCount = 0f;
		m_imageIds.Clear();
		// With needReset false the sprites stay where they stopped, as the settle path in update
		// relies on.
		if (needReset) { //重置,让轮子回到原始位置(运算停下后的)
			reset();
		}
	}

	/// 重置
	public void reset()
	{
		UISpriteWrapper sprite = null;
		for (int i = 0, spriteCount = m_sprites.Count; i < spriteCount; ++i) { //按Index重置位置
			sprite = m_sprites[i];
			sprite.y = getSptY(i);
			sprite.spriteName = string.Empty;
		}
	}

	/// 结束,将调整轮子坐标,停在自动运算出来的最终结果位置,并触发结束事件
	public void end()
	{
		if (m_ending) {
			return;
		}

		m_ending = true;
		m_endingTimeCount = 0f;
		m_endingHalfDuration = endingDuration * 0.5f;
	}

	/// 更新
	public void update(float deltaTime)
	{
		if (!m_running) {
			return;
		}

		float factor = 0f;
		float value = 0f;
		int spriteCount = m_sprites.Count;
		int i = 0;

		if (m_ending) { //剩下最后的自动定位
			m_endingTimeCount += deltaTime;

			// factor climbs from 0 to 1 over the first half and falls back to 0 over the second,
			// clamped. The downward offset peaks at a fifth of a cell, e.g. 20 units for
			// cellHeight 100 at the halfway point.
			if (m_endingTimeCount > m_endingHalfDuration) { //超过一半,是后半部,开始反向
				factor = (m_endingTimeCount - m_endingHalfDuration) / m_endingHalfDuration;
				factor = 1f - factor;
			} else { //前一半,已经经过的比例
				factor = m_endingTimeCount / m_endingHalfDuration;
			}
			if (factor < 0f) {
				factor = 0f;
			} else if (factor > 1f) {
				factor = 1f;
			}
			value = factor * cellHeight * 0.2f;
			for (i = 0; i < spriteCount; ++i) {
				m_sprites[i].y = getSptY(i) - value;
			}

			if (m_endingTimeCount >= endingDuration) { //到结束点
				// stop(false) keeps the settled positions, and listeners are notified after
				// running is already false.
				stop(false);
				complete();
			}
			return;
		}

		m_roundTimeCount += deltaTime;

		//切换
		factor = m_roundTimeCount / roundDuration;
		value = factor * cellHeight;
		for (i = 0; i < spriteCount; ++i) {
			m_sprites[i].y = getSptY(i) - value;
		}

		if (m_roundTimeCount >= roundDuration) {
			// Moving the bottom sprite to index 0 while subtracting roundDuration puts every
			// sprite at the same y it just had, now one slot lower, so the motion has no jump.
			updateReelSprite();
			m_roundTimeCount -= roundDuration;
			m_roundCount++;

			// No ids are shifted after the last round, so the content set in the previous round
			// stays for the settle.
			if (m_roundCount >= m_round) { //结束
				end();
			} else { //下一轮
				updateImageIds(m_roundCount);
				setReelContent();
			}
		}
	}

	/// 生成所有图片Id
	protected void generateImageIds()
	{
		m_imageIds.Clear();
		// One id per round plus reelCount means that after the m_round - 1 shifts in update
		// exactly reelCount + 1 ids remain, one per sprite.
		int idCount = m_round + reelCount/*这是两头额外增加的*/;
		for (int i = 0; i < idCount; ++i) {
			m_imageIds.Add(RandomUtils.randomInt(reelImageIdFrom, reelImageIdTo));
		}
		applyFinalImageId();
	}

	protected void applyFinalImageId()
	{
		// An id of zero or less leaves every generated id random.
		if (m_finalImageId > 0) {
			// Trace with 7 rounds and reelCount 3: 10 ids and index 10 - 1 - 1 = 8. After 6 shifts
			// it is index 2, which goes on sprite 1, and the final rotation moves that sprite to
			// index 2, the middle visible cell.
			int index = m_imageIds.Count - 1 - (int)(reelCount * 0.5f);
			if (index >= 0 && index < m_imageIds.Count) {
				m_imageIds[index] = m_finalImageId;
			}
		}
	}

	/// 更新dong轮子的位置
	protected void updateReelSprite()
	{
		if (m_sprites.Count > 0) {
			// The bottom sprite becomes the top spare.
			UISpriteWrapper sprite = m_sprites[m_sprites.Count - 1];
			m_sprites.RemoveAt(m_sprites.Count - 1);
			m_sprites.Insert(0, sprite);
		}
	}

	/// 更新图片Id
	protected void updateImageIds(int round)
	{
		if (m_imageIds.Count > 0) {
			m_imageIds.RemoveAt(0);
		}
	}

	/// 设置轮子内容
	protected void setReelContent()
	{
		int i = 0;
		int spriteCount = m_sprites.Count;
		for (int j = spriteCount - 1; j >= 0; j--) {
			// Ids are read from the bottom sprite upward: m_imageIds[0] goes to the last sprite,
			// so the list needs at least as many ids as there are sprites.
			m_sprites[j].spriteName = StringUtils.combine(reelImagePrefix, m_imageIds[i]);
			i++;
		}
	}

	protected override void onDestroyInner()
	{
		base.onDestroyInner();
		stopRunningAudio();
	}

	protected override void onDispose(bool destroy)
	{
		base.onDispose(destroy);
		stopRunningAudio();
		// Sprites are created in onInitWrapperCreate and disposed with the reel.
		UIWrapperHelper.instance.dispose<UISpriteWrapper>(m_sprites, false, destroy, true);
		atlas = null;
	}

	/// 结束
	protected void complete()
	{
		iterateListener(onComplete);
	}

	public void playCompleteAudio()
	{
		TrueUIAudioControllerCenter.instance.playUISound(audioId_complete, m_audioKey, SoundTrack.PlayStyle.Replace);
	}

	public void playRunningAudio()
	{
		TrueUIAudioControllerCenter.instance.playUISound(audioId_running, m_audioKey, SoundTrack.PlayStyle.Common, true);
	}

	public void stopRunningAudio()
	{
		TrueUIAudioControllerCenter.instance.stopUISound(audioId_running, m_audioKey);
	}

	protected void onComplete(IUIExtReelEventListener listener)
	{
		listener.onUIExtReelComplete(this);
	}

	private void Update()
	{
		float deltaTime = Time.deltaTime;
		// update handles at most one round change per call, so a long frame is fed in
		// roundDuration slices: deltaTime 0.7 with roundDuration 0.3 runs 0.3, then 0.3, then 0.1.
		// A roundDuration of zero or less skips the slicing.
		while (roundDuration > 0f && deltaTime > roundDuration) {
			update(roundDuration);
			deltaTime -= roundDuration;
		}
		if (deltaTime > 0f) {
			update(deltaTime);
		}
	}

	private void OnDisable()
	{
		// The key is only set in onInitWrapper, so no stop is sent before initialisation.
		if (!string.IsNullOrEmpty(m_audioKey)) {
			stopRunningAudio();
		}
	}
}

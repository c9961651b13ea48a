/*
 * Holds a scene's monster config ids and picks which monster bags the current run uses.
 * randomCurrentMonsterBags clears the current lists and reads a total limit and a boss limit from
 * config entry (43, 125) when it exists. It then picks boss bags first and fills the remaining
 * slots with little-monster bags. Copy type 26 draws from a seed list; other types use
 * UtilityFunction.rangeInt.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using CyviDor;

public class SceneConfigXMLData
{
	public List<int> monsterConfigs = new List<int>();//怪物行为配置
	public List<int> monsterBagConfigs = new List<int>();
	public List<int> littleMonsterBagConfigs = new List<int>();//小怪配置
	public List<int> bossBagConfigs = new List<int>();
	//场景随机效果
	public List<int> hitEffects = new List<int>();
	//当前次 小怪集合
	public List<int> currentMonsterBags = new List<int>();
	public List<int> currentBossBags = new List<int>();
	public List<int> currentLittleMonsterBags = new List<int>();

	public SceneConfigXMLData()
	{

	}

	public void randomCurrentMonsterBags(int copyType)
	{
		// Returns before clearing when both monsterBagConfigs and bossBagConfigs are empty, so
		// earlier picks are kept.
		if (monsterBagConfigs.Count <= 0 && bossBagConfigs.Count <= 0)
		{
			return;
		}
		currentMonsterBags.Clear();
		currentBossBags.Clear();
		currentLittleMonsterBags.Clear();
		// Defaults used when the constant config is absent: at most 2 bags in total, 1 of them a
		// boss bag.
		int maxMonsterBossBagCount = 2;//最大怪物数量
		int maxBossBagCount = 1;//最大Boss数量
		ConstConfigData cacheData = ConfigDataManagerCenter.getInstance().getData(43, 125) as ConstConfigData;
		if (cacheData != null)
		{
			maxMonsterBossBagCount = cacheData.getFirstIntValue();
			maxBossBagCount = cacheData.getSecondIntValue();
		}
		List<int> srandomMonsterBag = null;
		// Only copy type 26 fetches seeds. For any other type srandomMonsterBag stays null, and
		// picks fall back to random.
		if (copyType > 0 && copyType == 26)
		{
			XiuXingMediator.getCurrentXiuXingCopyRandomSeeds(ref srandomMonsterBag);
		}
		int rndSeedIndex = 0;
		List<int> temp = new List<int>();
		if (bossBagConfigs.Count > 0)
		{
			pickRandomBags(maxBossBagCount, bossBagConfigs, temp, currentMonsterBags, ref rndSeedIndex, srandomMonsterBag);
			if (currentMonsterBags.Count > 0)
			{
				// Boss picks are copied into currentBossBags and also stay in currentMonsterBags.
				currentBossBags.AddRange(currentMonsterBags);
			}
		}
		// Remaining slots for little-monster bags: a total of 2 with one boss picked leaves 1.
		maxMonsterBossBagCount = maxMonsterBossBagCount - currentMonsterBags.Count;
		pickRandomBags(maxMonsterBossBagCount, littleMonsterBagConfigs, temp, currentLittleMonsterBags, ref rndSeedIndex, srandomMonsterBag);
		// Little-monster bags are appended after the boss bags.
		currentMonsterBags.InsertRange(currentMonsterBags.Count, currentLittleMonsterBags);
	}

	protected void pickRandomBags(int pickCount, List<int> srcList, List<int> pickList, List<int> resultList, ref int rndSeedIndex, List<int> randomSeeds)
	{
		// When pickCount covers the whole source, every source entry is appended in order without
		// any random choice.
		if (pickCount >= srcList.Count)
		{
			resultList.InsertRange(resultList.Count, srcList);
			return;
		}
		pickList.Clear();
		pickList.AddRange(srcList);
		int randomMonsterBagIndex = 0;
		int pickValue = 0;
		float pickValueFloat = 0f;
		while (pickCount > 0 && pickList.Count > 0)
		{
			if (randomSeeds != null && randomSeeds.Count > 0)
			{
				if (rndSeedIndex >= randomSeeds.Count)
				{
					rndSeedIndex = 0;
				}
				pickValue = randomSeeds[rndSeedIndex++];
				// The seed acts as a percentage of the last index. For example, 5 candidates and
				// seed 60 give 4*60*0.01=2.4, truncated to index 2. rndSeedIndex wraps to 0 at the
				// end of the list and is shared across the boss and little-monster picks.
				pickValueFloat = (pickList.Count - 1) * pickValue *0.01f;
				randomMonsterBagIndex = (int)pickValueFloat;
			}
			else
			{
				randomMonsterBagIndex = UtilityFunction.rangeInt(0, pickList.Count - 1);
			}
			// The candidate is removed whether or not it was added. A duplicate is therefore
			// skipped, and the loop ends when candidates run out even if pickCount is not yet
			// zero.
			if (resultList.IndexOf(pickList[randomMonsterBagIndex]) == -1)
			{
				resultList.Add(pickList[randomMonsterBagIndex]);
				pickCount--;
			}
			pickList.RemoveAt(randomMonsterBagIndex);
		}
	}
}

/*
 * Holds one VIP level's row of limits from an XML element: daily purchase and completion counts,
 * buy and reset allowances, chat and friend caps, a recharge id, a one-key cost pair and per-shop
 * refresh counts. initData parses almost every attribute with int.Parse, so each listed attribute
 * must exist and be an integer. The refresh counts are the exception: they are read through
 * ConfigDataUtility into a dictionary. Most getters return a parsed field unchanged, while
 * getMaxFriend adjusts its value and getShopRefreshCountBy looks the dictionary up, defaulting to
 * 0.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security;

namespace CyviDor
{
public class VipConfigData : CyviDor.BaseXmlConfigData 
{
    /// <summary>
    /// Static and mutable rather than const, so any code can reassign it at runtime.
    /// </summary>
    public static int MAX_VIP = 20;

	/// <summary>
	/// Filled from need_total_pay and returned by getTotlePay.
	/// </summary>
	private int m_totlePay;
	private int m_aoYiBuyTimes;
	private int m_maxChatTimes;
	private int m_maxFriendCount;
	private int m_chatCD;
	private int m_bottleCount;
	private int m_pickBottleCount;
	private int m_pveBuyCount;
	private int m_teamExtraDraw;
    private int m_buffCount;
	private int m_buyGoldCount;
	private int m_flowerCount;
	private int m_maxBuyEnergy;
	private int m_maxBuyCoin;
	private int m_towerAdd;

	private int m_pkMatchCount;
	private int m_pkMatchBuyCount;
    /// <summary>
    /// Maps a shop index from 1 to 19 to its refresh count; only nonzero counts are stored, and the
    /// field stays null until initData runs.
    /// </summary>
    private Dictionary<int, int> m_refreshShopDic;

	private int m_pkScoreCount;
	private int m_pkScoreBuyCount;
	private int m_singleScoreCount;
	private int m_singleScoreBuyCount;
	private int m_exp_copy_count;
	private int m_gold_copy_count;
	/// <summary>
	/// Three per-day limits filled from day_1_buy, day_2_buy and day_3_buy; the
	/// day_N_complete_count attributes feed m_day_copy_1 to 3 the same way.
	/// </summary>
	private int m_day_buy_1;
	private int m_day_buy_2;
	private int m_day_buy_3;
	private int m_day_copy_1;
	private int m_day_copy_2;
	private int m_day_copy_3;
	private int m_elite_copy_count;
	private int gold_copy_addon;
    private bool can_auto_draw_weapon;

    private int m_ship_count;
    private int m_rob_ship_count;
    private int m_assit_ship_count;
    private int m_rob_Buy_count;

    private int m_elite_totle_count;
    
    private int m_elite_buy_count;
    private int m_elite_reset_count;

	private int m_campus_game_count;
	private int m_pet_baofu_count;
	private int m_magic_max_value;
	private int m_magic_buy_count;
	private int m_rechargeid;
	private int m_coin_buy_count;
	private int m_strong_coint_buy_count;
    private int m_secret_copy_buy_count;

    private int m_wanted_buy_count;
    private int m_wanted_reset_count;
    private int m_gang_task_count;
    private int m_risk_daily_count;
    private int m_risk_daily_reset;

    private int m_secret_one_key;
    private int m_secret_reset;

    /// <summary>
    /// Starts as KeyValueVO(0, 0) in initData and is then set from the one_key_cost string, split
    /// on '|' by setKeyValue.
    /// </summary>
    private KeyValueVO m_oneKeyCon;

    private int m_gangDonate;

    private int m_gangBus_Buy;

    private int m_campus_total_buy;

    private int m_maxWine;
    private int m_wineBuy;

    private int m_petCopyRefresh;
    private int m_petCopyCount;

    public int getGangDnoateMaxCountBy(int type)
    {
        return m_gangDonate;
    }

    public int getMaxDonate()
    {
        return m_gangDonate;
    }

    /// <summary>
    /// Value comes from gang_busniess_buy.
    /// </summary>
    public int getBusinessBuyCount()
    {
        return m_gangBus_Buy;
    }

    /// <summary>
    /// Value comes from buycount_wanted_count; getWantedResetCount reads resetcount_wanted_count.
    /// </summary>
    public int getWantedBuyCount()
    {
        return m_wanted_buy_count;
    }

    public int getWantedResetCount()
    {
        return m_wanted_reset_count;
    }

    public int getSecretOneKey()
    {
        return m_secret_one_key;
    }

    public int getSecretReset()
    {
        return m_secret_reset;
    }

    /// <summary>
    /// Value comes from risk_day_count; getRiskResetCount reads risk_day_reset.
    /// </summary>
    public int getRiskDayCount()
    {
        return m_risk_daily_count;
    }

    public int getGangTaskCount()
    {
        return m_gang_task_count;
    }

    public KeyValueVO getOneKeyConsume()
    {
        return m_oneKeyCon;
    }

    public int getRiskResetCount()
    {
        return m_risk_daily_reset;
    }

	public int getDayBuy1()
	{
		return m_day_buy_1;
	}

	public int getDayBuy2()
	{
		return m_day_buy_2;
	}

	public int getDayBuy3()
	{
		return m_day_buy_3;
	}

	public int getDayCopy1()
	{
		return m_day_copy_1;
	}

	public int getDayCopy2()
	{
		return m_day_copy_2;
	}

	public int getDayCopy3()
	{
		return m_day_copy_3;
	}
	
	public int getExpCopyCount()
	{
		return m_exp_copy_count;
	}
	
	public int getGoldCopyCount()
	{
		return m_gold_copy_count;
	}

	/// <summary>
	/// Value comes from the preelite_copy_complete_count attribute.
	/// </summary>
	public int getEliteCopyCount()
	{
		return m_elite_copy_count;
	}

    /// <summary>
    /// True only when can_auto_draw_weapon parsed above zero.
    /// </summary>
    public bool canAutoDrawWeapon()
    {
        return can_auto_draw_weapon;
    }

	/// <summary>
	/// Returns the raw integer from gold_copy_add with no scaling applied.
	/// </summary>
	public int getGoldCopyAddon()
	{
		return gold_copy_addon;
	}

    /// <summary>
    /// Value comes from travel_count; getRobShipCount reads travel_rob_count.
    /// </summary>
    public int getShipCount()
    {
        return m_ship_count;
    }

    public int getRobShipCount()
    {
        return m_rob_ship_count;
    }

    public int getRobBuyCount()
    {
        return m_rob_Buy_count;
    }

    /// <summary>
    /// Value comes from the assit_shop_count attribute.
    /// </summary>
    public int getAssitShipCount()
    {
        return m_assit_ship_count;
    }

    /// <summary>
    /// Value comes from buytime_secret_count.
    /// </summary>
    public int getSecretCopyBuyCount()
    {
        return m_secret_copy_buy_count;
    }

    public VipConfigData(SecurityElement xmlObj)
        : base(xmlObj)
    {

    }

	/// <summary>
	/// Attribute returns null when an attribute is absent, and int.Parse then throws; non-integer
	/// text throws too. Fields are assigned in order, so after a failure the earlier ones hold
	/// parsed values and the later ones, including m_id and the refresh dictionary, keep their
	/// defaults.
	/// </summary>
	public override void initData(SecurityElement xmlObj)
	{
		m_day_buy_1 = int.Parse(xmlObj.Attribute("day_1_buy"));
		m_day_buy_2 = int.Parse(xmlObj.Attribute("day_2_buy"));
		m_day_buy_3 = int.Parse(xmlObj.Attribute("day_3_buy"));
		m_day_copy_1 = int.Parse(xmlObj.Attribute("day_1_complete_count"));
		m_day_copy_2 = int.Parse(xmlObj.Attribute("day_2_complete_count"));
		m_day_copy_3 = int.Parse(xmlObj.Attribute("day_3_complete_count"));
		m_exp_copy_count = int.Parse(xmlObj.Attribute("exp_copy_complete_count"));
		m_gold_copy_count = int.Parse(xmlObj.Attribute("gold_copy_complete_count"));
		m_elite_copy_count = int.Parse(xmlObj.Attribute("preelite_copy_complete_count"));
		gold_copy_addon = int.Parse(xmlObj.Attribute("gold_copy_add"));
        // Any value above zero enables the flag; zero or negative disables it.
        int can_auto_draw = int.Parse(xmlObj.Attribute("can_auto_draw_weapon"));
        if (can_auto_draw > 0)
        {
            can_auto_draw_weapon = true;
        }
        else
        {
            can_auto_draw_weapon = false;
        }
        
        m_ship_count = int.Parse(xmlObj.Attribute("travel_count"));
        m_rob_ship_count = int.Parse(xmlObj.Attribute("travel_rob_count"));

        m_assit_ship_count = int.Parse(xmlObj.Attribute("assit_shop_count"));
        m_rob_Buy_count = int.Parse(xmlObj.Attribute("rob_buycount"));

        m_elite_buy_count = int.Parse(xmlObj.Attribute("elite_buy_count"));
        m_elite_reset_count = int.Parse(xmlObj.Attribute("elite_reset_count"));
        m_pet_baofu_count = int.Parse(xmlObj.Attribute("pet_full_degree"));

        m_secret_copy_buy_count = int.Parse(xmlObj.Attribute("buytime_secret_count"));

        m_wanted_buy_count = int.Parse(xmlObj.Attribute("buycount_wanted_count"));
        m_wanted_reset_count = int.Parse(xmlObj.Attribute("resetcount_wanted_count"));

        m_secret_one_key = int.Parse(xmlObj.Attribute("secret_one_key"));
        m_secret_reset = int.Parse(xmlObj.Attribute("secret_reset"));

        m_risk_daily_count = int.Parse(xmlObj.Attribute("risk_day_count"));
        m_risk_daily_reset = int.Parse(xmlObj.Attribute("risk_day_reset"));

        m_gangDonate = int.Parse(xmlObj.Attribute("donate_max_count"));

        m_gangBus_Buy = int.Parse(xmlObj.Attribute("gang_busniess_buy"));

        m_gang_task_count = int.Parse(xmlObj.Attribute("gang_task_count"));

        // The cost string is read first, then a fresh KeyValueVO is created on each call and
        // filled from it, so a second initData call replaces the earlier object rather than
        // editing it.
        string p = xmlObj.Attribute("one_key_cost");
        m_oneKeyCon = new KeyValueVO(0, 0);
        m_oneKeyCon.setKeyValue(p, '|');

		// The row id is parsed partway through, so a failure in any earlier attribute leaves the
		// inherited m_id unset.
		m_id = int.Parse(xmlObj.Attribute("id"));
		m_totlePay = int.Parse(xmlObj.Attribute("need_total_pay"));
		m_aoYiBuyTimes = int.Parse(xmlObj.Attribute("aoyi"));
		m_maxBuyEnergy = int.Parse(xmlObj.Attribute("energy_buy"));
		m_maxChatTimes = int.Parse(xmlObj.Attribute("chat_count"));
		m_maxFriendCount = int.Parse(xmlObj.Attribute("friend_count"));
		m_chatCD = int.Parse(xmlObj.Attribute("chat_cd"));
		m_bottleCount = int.Parse(xmlObj.Attribute("bottle_count"));
		m_pickBottleCount= int.Parse(xmlObj.Attribute("bottle_pick"));
		m_pveBuyCount = int.Parse(xmlObj.Attribute("team_pve_buy"));
		m_teamExtraDraw = int.Parse(xmlObj.Attribute("team_extra_draw"));
        m_buffCount = int.Parse(xmlObj.Attribute("buff_pos_count"));
		m_flowerCount = int.Parse(xmlObj.Attribute("send_flower_count"));
		m_buyGoldCount = int.Parse(xmlObj.Attribute("buy_gold_count"));
		m_towerAdd = int.Parse(xmlObj.Attribute("tower_add_point"));
		m_pkMatchCount = int.Parse(xmlObj.Attribute("pk_match_count"));
		m_pkMatchBuyCount = int.Parse(xmlObj.Attribute("pk_match_buy_count"));
		m_pkScoreCount = int.Parse(xmlObj.Attribute("pk_score_count"));
		m_pkScoreBuyCount = int.Parse(xmlObj.Attribute("pk_score_buy_count"));
		m_singleScoreBuyCount = int.Parse(xmlObj.Attribute("single_pk_score_buy_count"));
		m_singleScoreCount = int.Parse(xmlObj.Attribute("single_pk_score_count"));
		m_campus_game_count = int.Parse(xmlObj.Attribute("campus_game_count"));
		m_magic_max_value = int.Parse(xmlObj.Attribute("predaily_magic"));
		m_magic_buy_count = int.Parse(xmlObj.Attribute("magic_buy_count"));
		m_coin_buy_count = int.Parse(xmlObj.Attribute("common_zhaocai_count"));
		m_strong_coint_buy_count = int.Parse(xmlObj.Attribute("advanced_zhaocai_count"));

        m_campus_total_buy = int.Parse(xmlObj.Attribute("buy_campus_count"));

		m_rechargeid = int.Parse(xmlObj.Attribute("vip_recharge"));

        m_maxWine = int.Parse(xmlObj.Attribute("max_wine"));
        m_wineBuy = int.Parse(xmlObj.Attribute("wine_buy"));

        m_petCopyRefresh = int.Parse(xmlObj.Attribute("pet_copy_refresh"));
        m_petCopyCount = int.Parse(xmlObj.Attribute("pet_copy_count"));

		// Keys are built from this prefix and the loop index i, then read with
		// ConfigDataUtility.getIntXmlAttribute rather than int.Parse.
		string keyStr = "shop_refresh_";

		// 创建刷新商店次数的记录dic
        m_refreshShopDic = new Dictionary<int, int>();
        // Indexes 1 through 19 are read; index 0 and any index from 20 up are never looked up.
        for (int i = 1; i < 20; ++i)
        {
            string key = StringUtils.combine(keyStr, i);
            int value = ConfigDataUtility.getIntXmlAttribute(xmlObj, key);
            // Zero entries are left out; getShopRefreshCountBy returns 0 for absent keys, so
            // callers see the same value either way.
            if (value == 0)
            {
                continue;
            }
			// Example: a parsed value of 3 for index 5 stores [5] = 3, and
			// getShopRefreshCountBy(5) then returns 3.
			m_refreshShopDic[i] = value;
        }

	}

	// 获取
	public int getShopRefreshCountBy(int shopType)
	{
        if (m_refreshShopDic.ContainsKey(shopType))
        {
            return m_refreshShopDic[shopType];
        }
        return 0;
	}

	/// <summary>
	/// Value comes from the vip_recharge attribute.
	/// </summary>
	public int getRechargeID()
	{
		return m_rechargeid;
	}

	/// <summary>
	/// Value comes from common_zhaocai_count; getStrongBuyCoinCount reads advanced_zhaocai_count.
	/// </summary>
	public int getBuyCoinCount()
	{
		return m_coin_buy_count;
	}

	public int getBuyGoldCount()
	{
		return m_buyGoldCount;
	}

	public int getStrongBuyCoinCount()
	{
		return m_strong_coint_buy_count;
	}

	/// <summary>
	/// Value comes from predaily_magic.
	/// </summary>
	public int getMaxMagicValue()
	{
		return m_magic_max_value;
	}

	public int getMagicBuyCount()
	{
		return m_magic_buy_count;
	}

	/// <summary>
	/// Value comes from elite_buy_count; getEliteResetCount reads elite_reset_count.
	/// </summary>
	public int getEliteBuyCount()
	{
		return m_elite_buy_count;
	}

	public int getEliteResetCount()
	{
		return m_elite_reset_count;
	}

	public int getSingleScoreBuyCount()
	{
		return m_singleScoreBuyCount;
	}

	public int getPkScoreBuyCount()
	{
		return m_pkScoreBuyCount;
	}

	/// <summary>
	/// Value comes from pet_full_degree; the field is m_pet_baofu_count.
	/// </summary>
	public int getPetFullDegree()
	{
		return m_pet_baofu_count;
	}

	public int getPkMatchCount()
	{
		return m_pkMatchCount;
	}

	public int getPkScoreCount()
	{
		return m_pkScoreCount;
	}

	public int getSingleScoreCount()
	{
		return m_singleScoreCount;
	}

	public int getPkMatchBuyCount()
	{
		return m_pkMatchBuyCount;
	}


	/// <summary>
	/// Value comes from tower_add_point.
	/// </summary>
	public int getTowerAddPoint()
	{
		return m_towerAdd;
	}

	public int getTotlePay()
	{
		return m_totlePay;
	}

	/// <summary>
	/// Value comes from the aoyi attribute.
	/// </summary>
	public int getAoYiBuyTimes()
	{
		return m_aoYiBuyTimes;
	}

	/// <summary>
	/// Value comes from energy_buy.
	/// </summary>
	public int getMaxBuyEnergy()
	{
		return m_maxBuyEnergy;
	}

	public int getMaxBuyCoin()
	{
		return m_maxBuyCoin;
	}

	public int getMaxChatTimes()
	{
		return m_maxChatTimes;
	}

	/// <summary>
	/// Example: a friend_count of 50 is reported as 49.
	/// </summary>
	public int getMaxFriend()
	{
		//只有在这个系统里面，服务器告知的是比实际好友数量大于1的数。
		return m_maxFriendCount-1;
	}

	public int getChatCD()
	{
		return m_chatCD;
	}

	/// <summary>
	/// Value comes from bottle_count; getPickBottleCount reads bottle_pick.
	/// </summary>
	public int getBottleCount()
	{
		return m_bottleCount;
	}

	public int getPickBottleCount()
	{
		return m_pickBottleCount;
	}

	public int getTeamPveBuyCount()
	{
		return m_pveBuyCount;
	}

	public int getTeamExtraDrawCount()
	{
		return m_teamExtraDraw;
	}

	public int getFlowerCount()
	{
		return m_flowerCount;
	}

	/// <summary>
	/// Value comes from buff_pos_count.
	/// </summary>
	public int getMaxBuffNormalCount()
	{
		return m_buffCount;
	}

	/// <summary>
	/// Value comes from campus_game_count, while getCampusDayTotalBuy reads buy_campus_count.
	/// </summary>
	public int getCampusDayTotalCount()
	{
		return m_campus_game_count;
	}

    public int getCampusDayTotalBuy()
    {
        return m_campus_total_buy;
    }

    public int getMaxWine()
    {
        return m_maxWine;
    }

    public int getWineBuy()
    {
        return m_wineBuy;
    }

    public int getPetCopyRefresh()
    {
        return m_petCopyRefresh;
    }

    public int getPetCopyCount()
    {
        return m_petCopyCount;
    }
}
}

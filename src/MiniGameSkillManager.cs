/*
 * Owns the player's eight mini-game skills and the per-run values derived from them: distance, an
 * energy pool, protection count, score buff and lives. InitSkills must run first. It builds the
 * skills from server data, fills in defaults for any type not sent, and stores them in mAllSkill
 * indexed by SkillType. Update then ages the timers and drains energy. Reset, StartUseEnergy,
 * ResetProtect and ResetScoreBuff turn timed skills and the item bonuses gathered by
 * UpdateItemSkill into live values. A single instance is reached through the static Instance.
 */
using System;
using System.Collections;
using UnityEngine;

public class MiniGameSkillManager
{
    /// <summary>
    /// Values are local indexes into mAllSkill; the server uses its own ids, mapped through
    /// ServerSkillType.
    /// </summary>
    public enum SkillType
    {
        Distance = 0,
        Energy,
        Angel,
        ScoreBuff,
        Protect,
        ScoreBuffPay,
        ProtectPay,
        Life,
    }

    public static readonly int Skill_Distance = (int)SkillType.Distance;
    public static readonly int Skill_Energy = (int)SkillType.Energy;
    public static readonly int Skill_Angel = (int)SkillType.Angel;
    public static readonly int Skill_ScoreBuff = (int)SkillType.ScoreBuff;
    public static readonly int Skill_Protect = (int)SkillType.Protect;
    /// <summary>
    /// Equals 5: the types before it have levels that Upgrade raises, while the paid and life types
    /// return false from Upgrade.
    /// </summary>
    public static readonly int Skill_Upgrade_Count = (int)SkillType.ScoreBuffPay;
    public static readonly int Skill_ScoreBuff_Pay = (int)SkillType.ScoreBuffPay;
    public static readonly int Skill_Protect_pay = (int)SkillType.ProtectPay;
    public static readonly int Skill_Life = (int)SkillType.Life;
    /// <summary>
    /// 8, the length of mAllSkill.
    /// </summary>
    public static readonly int Skill_All_Count = (int)SkillType.Life + 1;

    /// <summary>
    /// Entry i is the server id for local type i: server 5 maps to local 2 (Angel) and server 3 to
    /// local 3 (ScoreBuff).
    /// </summary>
    public static byte[] ServerSkillType = new byte[] { 1, 2, 5, 3, 4, 6, 7, 8 };

    private static MiniGameSkillManager mInstance;
    public static MiniGameSkillManager Instance
    {
        get { return mInstance; }
    }

    /// <summary>
    /// The first instance built becomes Instance; later ones leave it unchanged until Destroy
    /// clears it.
    /// </summary>
    public MiniGameSkillManager()
    {
        if (mInstance == null)
        {
            mInstance = this;
        }
    }

    public static void Destroy()
    {
        mInstance = null;
    }

    public void InitSkills(byte[] skillstype, byte[] skillslv, long[] skillstime, int life, long lifetime)
    {
        // mAllSkill and the boom list are rebuilt, but the typed skill fields are not cleared, so
        // a type absent from this call keeps any skill built earlier.
        mAllSkill = new MiniGameSkillBase[Skill_All_Count];
        mBoomList = new ArrayList();
        for (int i = 0; i < skillstype.Length; i++)
        {
            // Arrays are read in parallel by index, so skillslv and skillstime need at least as
            // many entries as skillstype.
            int skill_type = GetServer2LocalSkillType(skillstype[i]);
            switch (skill_type)
            {
                case 0:
                    // Level skills get -1.0, which makes them everlasting.
                    mDistanceSkill = new MiniGameSkillDistance(skillslv[i], -1.0);
                    break;
                case 1:
                    mEnergySkill = new MiniGameSkillEnergy(skillslv[i], -1.0);
                    break;
                case 2:
                    mAngelSkill = new MiniGameSkillAngel(skillslv[i], -1.0);
                    break;
                case 3:
                    {
                        // skillstime holds an expiry in milliseconds from GameDefine.DT_1970,
                        // compared with local time shifted by DataManager.ServerTime; an expiry
                        // already past gives 0, an expired timer.
                        DateTime dt = GameDefine.DT_1970.AddMilliseconds(skillstime[i]);
                        TimeSpan ts = dt.Subtract(DateTime.Now.Add(DataManager.ServerTime));
                        mScoreBuffSkill = new MiniGameSkillScoreBuff(skillslv[i], 
                            ts.TotalMilliseconds > 0 ? ts.TotalMilliseconds : 0 );
                    } 
                    break;
                case 4:
                    {
                        DateTime dt = GameDefine.DT_1970.AddMilliseconds(skillstime[i]);
                        TimeSpan ts = dt.Subtract(DateTime.Now.Add(DataManager.ServerTime));
                        mProtectSkill = new MiniGameSkillProtect(skillslv[i], 
                            ts.TotalMilliseconds > 0 ? ts.TotalMilliseconds : 0);
                    }  
                    break;
                case 5:
                    {
                        DateTime dt = GameDefine.DT_1970.AddMilliseconds(skillstime[i]);
                        TimeSpan ts = dt.Subtract(DateTime.Now.Add(DataManager.ServerTime));
                        mPayScoreBuffSkill = new MiniGameSkillPayScoreBuff(
                            ts.TotalMilliseconds > 0 ? ts.TotalMilliseconds : 0);
                    }  
                    break;
                case 6:
                    {
                        DateTime dt = GameDefine.DT_1970.AddMilliseconds(skillstime[i]);
                        TimeSpan ts = dt.Subtract(DateTime.Now.Add(DataManager.ServerTime));
                        mPayProtectSkill = new MiniGameSkillPayProtect(
                            ts.TotalMilliseconds > 0 ? ts.TotalMilliseconds : 0);
                    }
                    break;
            }
        }
        // lifetime is treated the same way, and its distance from now becomes the life timer.
        DateTime tt = GameDefine.DT_1970.AddMilliseconds(lifetime);
        TimeSpan t = tt.Subtract(DateTime.Now.Add(DataManager.ServerTime));
        DateTime tmp = new DateTime(t.Ticks > 0 ? t.Ticks : 0);
        // While the wait is over GameDefine.DT_LIFE_RECOVER_MIN minutes, one
        // GameDefine.DT_LIFE_RECOVER is subtracted from it.
        while (t.TotalMinutes > GameDefine.DT_LIFE_RECOVER_MIN)
        {
            tmp = new DateTime(t.Ticks);
            t = tmp.Subtract(GameDefine.DT_LIFE_RECOVER);
        }
        // A negative remainder becomes 0, so with fewer than five lives the first Elapse grants a
        // life at once.
        mLifeSkill = new MiniGameSkillLife(life, t.TotalMilliseconds >= 0 ? t.TotalMilliseconds : 0);

        // Types the server did not send get level-0 everlasting skills or expired timed ones, so
        // every slot of mAllSkill is filled and the loops below need no null checks.
        if (mDistanceSkill == null)
        {
            mDistanceSkill = new MiniGameSkillDistance(0, -1.0);
        }
        if (mEnergySkill == null)
        {
            mEnergySkill = new MiniGameSkillEnergy(0, -1.0);
        }
        if (mAngelSkill == null)
        {
            mAngelSkill = new MiniGameSkillAngel(0, -1.0);
        }
        if (mScoreBuffSkill == null)
        {
            mScoreBuffSkill = new MiniGameSkillScoreBuff(0, 0.0);
        }
        if (mProtectSkill == null)
        {
            mProtectSkill = new MiniGameSkillProtect(0, 0.0);
        }
        if (mPayScoreBuffSkill == null)
        {
            mPayScoreBuffSkill = new MiniGameSkillPayScoreBuff(0.0);
        }
        if (mPayProtectSkill == null)
        {
            mPayProtectSkill = new MiniGameSkillPayProtect(0.0);
        }
        // Slots follow SkillType order, which Update, UpgradeSkill, IsSkillEffect and
        // GetSkillTimeRemain index by.
        mAllSkill[Skill_Distance] = mDistanceSkill;
        mAllSkill[Skill_Energy] = mEnergySkill;
        mAllSkill[Skill_Angel] = mAngelSkill;
        mAllSkill[Skill_ScoreBuff] = mScoreBuffSkill;
        mAllSkill[Skill_Protect] = mProtectSkill;
        mAllSkill[Skill_ScoreBuff_Pay] = mPayScoreBuffSkill;
        mAllSkill[Skill_Protect_pay] = mPayProtectSkill;
        mAllSkill[Skill_Life] = mLifeSkill;
    }

    public void Update(double time/*second*/)
    {
        if (mAllSkill != null)
        {
            for (int i = 0; i < Skill_All_Count; i++)
            {
                // Every skill ages by the same seconds; the life skill turns expired periods into
                // lives here.
                mAllSkill[i].Elapse(time);
            }
            // Energy drains by Time.deltaTime, not by the time argument.
            UpdateEnergy();
        }
    }

    public bool UpgradeSkill(int id)
    {
        // Ids outside 0 to 7 are rejected; paid and life ids are in range, but their Upgrade
        // returns false.
        if (id < 0 || id >= Skill_All_Count)
        {
            return false;
        }
        return mAllSkill[id].Upgrade();
    }

    /// <summary>
    /// 技能超时锁定
    /// </summary>
    /// <param name="b"></param>
    public void LockSkillEffect(bool b)
    {
        // Requires InitSkills to have run, since mAllSkill is indexed directly.
        for (int i = 0; i < Skill_All_Count; i++)
        {
            mAllSkill[i].LockEffect(b);
        }
    }
    /// <summary>
    /// 重置距离、魔力，非技能数值，再游戏Start时处理
    /// </summary>
    public void Reset()
    {
        // Clears per-run values only; skill levels and timers are untouched. The true argument
        // includes paid protection.
        mDistanceNow = 0;
        mEnergyNow = 0;
        ResetProtect(true);
    }

    public bool IsSkillEffect(MiniGameSkillManager.SkillType type)
    {
        int index = (int)type;
        if (index < 0 || index >= Skill_All_Count)
        {
            return false;
        }
        return mAllSkill[index].IsEffect;
    }

    public DateTime GetSkillTimeRemain(MiniGameSkillManager.SkillType type)
    {
        int index = (int)type;
        if (index < 0 || index >= Skill_All_Count)
        {
            // Out-of-range types return DT_ZERO, the same value an expired or everlasting skill
            // reports.
            return GameDefine.DT_ZERO;
        }
        return mAllSkill[index].TimeRemain;
    }
    public int GetSkillLV(int id)
    {
        // Only the five levelled skills answer; paid and life ids give 0.
        if (id == Skill_Distance)
        {
            return mDistanceSkill.LV;
        }
        else if (id == Skill_Energy)
        {
            return mEnergySkill.LV;
        }
        else if (id == Skill_Angel)
        {
            return mAngelSkill.LV;
        }
        else if (id == Skill_ScoreBuff)
        {
            return mScoreBuffSkill.LV;
        }
        else if (id == Skill_Protect)
        {
            return mProtectSkill.LV;
        }
        return 0;
    }
    /// <summary>
    /// 装备里找技能，初始化用
    /// </summary>
    public void UpdateItemSkill()
    {
        SAItem[] itemsstate = DataManager.Instance.GetMyGameData().itemsState;
        // Totals are cleared first so repeated calls do not add bonuses twice.
        mItemAngelBuff = 0;
        mItemEnergy = 0;
        mItemScore = 0;
        for (int i = 0; i < itemsstate.Length; i++)
        {
            // Ids 1, 2 and 3 add to the angel rate, energy and score buff; other ids are ignored.
            // skillValue is read at the same index as skillId, so it needs an entry for each id.
            if (itemsstate[i].exist && itemsstate[i].skillId != null)
            {
                for (int j = 0; j < itemsstate[i].skillId.Length; j++)
                {
                    switch (itemsstate[i].skillId[j])
                    {
                        case 1:
                            mItemAngelBuff += (float)itemsstate[i].skillValue[j];
                            break;
                        case 2:
                            mItemEnergy += (float)itemsstate[i].skillValue[j];
                            break;
                        case 3:
                            mItemScore += (float)itemsstate[i].skillValue[j];
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Linear search of ServerSkillType; an unknown id is logged and returns 0, which InitSkills
    /// handles as Distance.
    /// </summary>
    public static int GetServer2LocalSkillType(int type)
    {
        for (int i = 0; i < ServerSkillType.Length; i++)
        {
            if (ServerSkillType[i] == type)
            {
                return i;
            }
        }
        UnityEngine.Debug.Log("GetServer2LocalSkillType Error : type=" + type);
        return 0;
    }

    public float DistanceMax
    {
		get { return mDistanceSkill.Max; }
    }
    /// <summary>
    /// Start and max come from the distance table: level 3 gives 100 and 600.
    /// </summary>
    public float DistanceStart
    {
        get { return mDistanceSkill.Min; }
    }

	/// <summary>
	/// 游戏中的距离
	/// </summary>
	/// <value>The distance now.</value>
	private float mDistanceNow;
	public float DistanceNow
	{
		get { return mDistanceNow; }
		set 
		{
			// Negative values are stored as 0.
			if (value < 0)
			{
				mDistanceNow = 0;
			}
			else
			{
				mDistanceNow = value;
			}
		}
	}

    /// <summary>
    /// 游戏开始启动魔力
    /// </summary>
    public void StartUseEnergy()
    {
        mUseEnergy = true;
        // Pool in seconds: level-0 energy of 2.5 plus 1.0 from items gives 3.5.
        mEnergyNow = mEnergySkill.Max + mItemEnergy;
    }
	private void UpdateEnergy()
	{
        // Energy does not drain while paused or while a pause confirmation is shown.
        if (MiniGameData.Instance.State == GameState.Pause || MiniGameData.Instance.State == GameState.PauseConfirm)
        {
            return;
        }

		if (mUseEnergy)
		{
			if (mEnergyNow > 0)
			{
				// Drains one unit per second of frame time and clamps at zero.
				mEnergyNow -= UnityEngine.Time.deltaTime;
				if (mEnergyNow < 0)
				{
					mEnergyNow = 0;
				}
                mUsingEnergy = true;

                // Warning flag for the last 1.5 seconds of the pool.
                if (mEnergyNow <= EnergyNearlyEndValue)
                {
                    mEnergyNearlyEnd = true;
                }
                else
                {
                    mEnergyNearlyEnd = false;
                }
			}
			else
			{
				// On the frame after the pool reaches zero, energy turns off and both flags reset.
				mEnergyNow = 0;
				mUseEnergy = false;
                mUsingEnergy = false;
                mEnergyNearlyEnd = false;
			}
		}
	}
	public void EndUseEnergy()
	{
		// Stops energy at once, with the same result as the empty-pool path in UpdateEnergy.
		mEnergyNow = 0;
		mUseEnergy = false;
        mUsingEnergy = false;
        mEnergyNearlyEnd = false;
	}
	private static float EnergyNearlyEndValue = 1.5f;
	private bool mUseEnergy;
    private bool mUsingEnergy;
    private bool mEnergyNearlyEnd;
    public bool IsAccing
    {
        get { return mUsingEnergy; }
    }
    public bool EnergyNearlyEnd
    {
        get { return mEnergyNearlyEnd; }
    }
	private float mEnergyNow;
    public float Clamp01EnergyRemain
    {
        // Fraction of the starting pool left: 1 just after StartUseEnergy, 0 when empty, and 1.75
        // of 3.5 gives 0.5.
        get { return mEnergyNow / (mEnergySkill.Max + mItemEnergy); }
    }

    public float AngelRateMax
    {
        // Level rate plus item bonus: level 2 (0.25) with 0.1 from items gives 0.35.
        get { return mAngelSkill.RateMax + mItemAngelBuff; }
    }

    public void AddItemToBoomList(GameObject go)
    {
        // Each GameObject is kept once.
        if (!mBoomList.Contains(go))
        {
            mBoomList.Add(go);
        }
    }
    public void RemoveItemFromBoomList(GameObject go)
    {
        if (mBoomList.Contains(go))
        {
            mBoomList.Remove(go);
        }
    }

    public void ClearBoomList()
    {
        mBoomList.Clear();
    }

    public void BoomItem()
    {
        // Calls ProtectBoomSelf on each listed object that has a MiniGameItem, skipping destroyed
        // objects, then empties the list.
        for (int i = 0; i < mBoomList.Count; i++)
        {
            GameObject go = mBoomList[i] as GameObject;
            if (go == null)
            {
                continue;
            }
            MiniGameItem item = go.GetComponent<MiniGameItem>();
            if (item)
            {
                item.ProtectBoomSelf();               
            }
        }
        mBoomList.Clear();
    }

    public int ProtectCount
    {
        get { return mProtectCount; }
    }
    public void AddProtectTime(float time, float paytime)
    {
        // Times are in minutes; the setter ignores results below zero.
        mProtectSkill.TimeRemain = mProtectSkill.TimeRemain.AddMinutes(time);
        mPayProtectSkill.TimeRemain = mPayProtectSkill.TimeRemain.AddMinutes(paytime);
    }
    /// <summary>
    /// 重置保护个数
    /// </summary>
    /// <param name="resetall">是否包含付费保护个数</param>
    public void ResetProtect(bool resetall)
    {
        int count = 0;
        // Paid protection counts only when resetall is true; otherwise only level protection is
        // restored. Level 6 (3) plus paid (1) gives 4.
        if (mPayProtectSkill.IsEffect && resetall)
        {
            count += mPayProtectSkill.ProtectMax;
        }
        if (mProtectSkill.IsEffect)
        {
            count += mProtectSkill.ProtectMax;
        }
        mProtectCount = count;
    }
    /// <summary>
    /// 使用保护
    /// </summary>
    /// <returns>是否使用</returns>
    public bool UseProtect()
    {
        if (mProtectCount > 2)
        {   //三个保护有放炸弹
            // BoomItem runs before the decrement, so a count of 3 triggers it and leaves 2; at 2
            // or fewer no items are affected.
            BoomItem();
        }
        if (mProtectCount > 0)
        {
            mProtectCount--;            
            return true;
        }        
        return false;
    }
    public int ProtectLV
    {
        get { return mProtectSkill.LV; }
    }

    /// <summary>
    /// 计算获取积分的buff值
    /// </summary>
    public float ScoreBuff
    {
        // mScoreBuff changes only in ResetScoreBuff, so call it after timers change.
        get { return mScoreBuff + mItemScore; }
    }
    
    public void AddScoreBuffTime(float time, float paytime)
    {
        // Times are in minutes; the base setter leaves everlasting skills unchanged.
        mScoreBuffSkill.TimeRemain = mScoreBuffSkill.TimeRemain.AddMinutes(time);
        mPayScoreBuffSkill.TimeRemain = mPayScoreBuffSkill.TimeRemain.AddMinutes(paytime);
    }
    public void ResetScoreBuff()
    {
        // Sums the active timed buffs: level 3 (0.2) plus paid (0.5) gives 0.7.
        float buff = 0f;
        if (mScoreBuffSkill.IsEffect)
        {
            buff += mScoreBuffSkill.Buff;
        }
        if (mPayScoreBuffSkill.IsEffect)
        {
            buff += mPayScoreBuffSkill.Buff;
        }
        mScoreBuff = buff;
    }

    /// <summary>
    /// 生命状态使用
    /// </summary>
    /// <returns>是否使用成功</returns>
    public bool UseLife()
    {
        // Returns false and changes nothing when no lives are left.
        return mLifeSkill.UseLife();
    }
    public void AddLife(int n)
    {
        mLifeSkill.AddLife(n);
    }
    /// <summary>
    /// 显示生命
    /// </summary>    
    public int Life
    {
        get 
        {
            // Before InitSkills there is no life skill, and 5 is shown.
            if (mLifeSkill != null)
            {
                return mLifeSkill.Life;
            }
            else
            {
                return 5;
            }
        }
    }

    /// <summary>
    /// 记录道具技能提供的值
    /// </summary>
    private float mItemAngelBuff;
    private float mItemEnergy;
    private float mItemScore;
    
    /// <summary>
    /// 拥有的技能
    /// </summary>
    /// 0-距离 1-魔力 2-天使 3-积分buff 4-保护 5-积分购买 6-保护购买 7-生命
    private MiniGameSkillBase[] mAllSkill;
    private MiniGameSkillDistance mDistanceSkill;
    private MiniGameSkillEnergy mEnergySkill;
    private MiniGameSkillAngel mAngelSkill;
    private MiniGameSkillScoreBuff mScoreBuffSkill;
    private MiniGameSkillProtect mProtectSkill;
    private MiniGameSkillPayScoreBuff mPayScoreBuffSkill;
    private MiniGameSkillPayProtect mPayProtectSkill;
    private MiniGameSkillLife mLifeSkill;
    
	/// <summary>
	/// 用作炸弹波及的GameObject
	/// </summary>
	private ArrayList mBoomList;	
	/// <summary>
	/// 防护罩个数
	/// </summary>
	private int mProtectCount;
    
    /// <summary>
    /// Set by ResetScoreBuff; ScoreBuff adds the item bonus to it.
    /// </summary>
    private float mScoreBuff;
}

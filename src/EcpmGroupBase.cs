/*
 * Chooses eCPM price tiers for one ad type from a JSON config, and keeps per-type request counts
 * and day stamps in persistent preferences. getData parses the config once and caches it in data,
 * and each public tier method goes through it. With no parsed config, the tier methods return -1.
 * The start tier comes from start_ecpm and levels, and later tiers move up or down a level's list
 * by counts from up_layers, down_layer or step_times. getRealEcpmIndexForLevel locates the current
 * price in that list. Subclasses supply the ad type, which selects both the config and the
 * preference keys.
 */
using System;
using UnityEngine;

public class EcpmGroupBase
{

    //请求广告的次数
    static string REQUEST_NUM_KEY_PREFIX = "request_ad_num";

    /// <summary>
    /// Key for a stored timestamp string; checkDiffDate uses it as is, while isFirstForDay appends
    /// an underscore and the type name.
    /// </summary>
    static string DIFF_DAY_KEY = "diff_day_key";

    /// <summary>
    /// Parsed config cached by getData; it stays null until a parse succeeds, and the public tier
    /// methods reassign it from getData before use.
    /// </summary>
    EcpmGroupBean data;

    /// <summary>
    /// Subclasses override this; the returned name picks the JSON source in getData and forms every
    /// per-type preference key.
    /// </summary>
    protected virtual string getAdType()
    {
        return "";
    }

    string getLayerConfigKey()
    {
        return "ad_config_group_str_" + getAdType();
    }

    public EcpmGroupBean getData()
    {
        // Parsing runs only while nothing is cached, so later changes to the JSON held by
        // EcpmDataMgr are not seen after the first successful parse.
        if (data == null)
        {
            JSONObject jsonObject = null;
            // Only reward, instl and flow have JSON sources here; the JSONObject text is handed to
            // JsonUtility, which fills EcpmGroupBean fields by name.
            if (getAdType().Equals(EnumClass.AdType.reward.ToString()))
            {
                jsonObject = new JSONObject(EcpmDataMgr.instance.rewardJson);
            }
            else if (getAdType().Equals(EnumClass.AdType.instl.ToString()))
            {
                jsonObject = new JSONObject(EcpmDataMgr.instance.instlJson);
            }
            else if (getAdType().Equals(EnumClass.AdType.flow.ToString()))
            {
                jsonObject = new JSONObject(EcpmDataMgr.instance.flowJson);
            }
            data = JsonUtility.FromJson<EcpmGroupBean>(jsonObject.ToString());
        }
        if (data == null)
        {
            Debug.Log("配置文件没有找到:" + getAdType());
        }
        return data;
    }

    /**

    * 更新当前的请求次数

    */

    public void updateRequestNum()
    {

        // Read, add one and write back, so each call raises this type's stored count by one; the
        // count returns to 0 only through resetRequestNum or isFirstForDay.
        string key = REQUEST_NUM_KEY_PREFIX + "_" + getAdType();
        int num = SharedPreUtils.GetInstance().getInt(key, 0);
        num++;
        SharedPreUtils.GetInstance().putInt(key, num);
        Debug.Log("RequestNum:" + num + "|" + getAdType());
    }

    /**

    * 获取当前的请求次数

    */

    public int getRequestNum()
    {
        string key = REQUEST_NUM_KEY_PREFIX + "_" + getAdType();
        return SharedPreUtils.GetInstance().getInt(key, 0);
    }

    /**

       * 重置请求次数

       */

    void resetRequestNum()
    {
        // Clears the counters of five fixed types whatever getAdType returns, so a day change seen
        // by any instance resets the count of every type.
        string key = REQUEST_NUM_KEY_PREFIX + "_" + EnumClass.AdType.reward;
        SharedPreUtils.GetInstance().putInt(key, 0);

        key = REQUEST_NUM_KEY_PREFIX + "_" + EnumClass.AdType.fullvideo;
        SharedPreUtils.GetInstance().putInt(key, 0);

        key = REQUEST_NUM_KEY_PREFIX + "_" + EnumClass.AdType.flow;
        SharedPreUtils.GetInstance().putInt(key, 0);

        key = REQUEST_NUM_KEY_PREFIX + "_" + EnumClass.AdType.splash;
        SharedPreUtils.GetInstance().putInt(key, 0);

        key = REQUEST_NUM_KEY_PREFIX + "_" + EnumClass.AdType.instl;
        SharedPreUtils.GetInstance().putInt(key, 0);
    }

    /**

    * 检查日期差，对次日重置

    * 跨天的情况下请求次数置为0

    */

    public void checkDiffDate()
    {
        // A stored value of 0 means no day has been recorded yet: the current timestamp is saved
        // and the counters are left as they are.
        long oldDay = Convert.ToInt64(SharedPreUtils.GetInstance().getstring(DIFF_DAY_KEY));
        if (oldDay == 0)
        {
            SharedPreUtils.GetInstance().putstring(DIFF_DAY_KEY, Constant.GetTimeStamp(true).ToString());
        }
        else
        {
            // On a new day, every counter is cleared before the stamp is replaced, so a second
            // check on the same day finds no difference.
            if (Constant.IsDiffDate(Constant.GetTimeStamp(true), oldDay))
            {
                resetRequestNum();
                SharedPreUtils.GetInstance().putstring(DIFF_DAY_KEY, Constant.GetTimeStamp(true).ToString());
            }
        }
    }

    /**

    * 检查日期差，对次日重置

    * 跨天的情况下请求次数置为0

    */

    public bool isFirstForDay()
    {
        // Unlike checkDiffDate, this uses a per-type key, so each type reports its own first
        // request of the day and resets only its own counter.
        string key = DIFF_DAY_KEY + "_" + getAdType();
        // Returns true on the first call ever and on the first call after the day changes; any
        // later call on the same day returns false.
        long oldDay = Convert.ToInt64(SharedPreUtils.GetInstance().getstring(key));
        if (oldDay == 0)
        {
            SharedPreUtils.GetInstance().putstring(key, Constant.GetTimeStamp(true).ToString());
            return true;
        }
        else
        {
            if (Constant.IsDiffDate(Constant.GetTimeStamp(true), oldDay))
            {
                // Only this type's counter is cleared here, unlike resetRequestNum.
                SharedPreUtils.GetInstance().putInt(REQUEST_NUM_KEY_PREFIX + "_" + getAdType(), 0);
                SharedPreUtils.GetInstance().putstring(key, Constant.GetTimeStamp(true).ToString());
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /**

     * 获取起始的ecpm档位（例如历史游戏关卡，某个广告单元的 ECPM 基数档位）
     */

    public int getStartEcpmGroupName(int level)
    {
        // Levels below 1 are treated as 1, so the 1-based lookups below stay in range.
        if (level <= 0)
        {
            level = 1;
        }
        data = getData();
        if (data != null)
        {
            // Resolved before the levels check; when start_ecpm is missing, this falls back to
            // position 1.
            int startEcpmGroupNameIndex = getStartEcpmGroupNameIndex(level);
            //根据等级找到对应的层级
            if (this.data.levels == null || this.data.levels.Count == 0)
            {
                Debug.Log("ecpm group empty for level, this.data.levels is null|" + getAdType());
                //配置缺失给默认
                return 500;
            }

            // Example: start_ecpm [2,3,4] and level 5 give position 4, the last entry; if that
            // level's list is [500,400,300,200], the result is 200.
            return getEcpmGroupName(level, startEcpmGroupNameIndex);
        }
        // -1 signals that no config could be parsed for this type.
        return -1;
    }

    /// <summary>
    /// Returns a 1-based position into a level's tier list, taken from start_ecpm by level; levels
    /// past its end use the last entry.
    /// </summary>
    int getStartEcpmGroupNameIndex(int level)
    {
        int startEcpmGroupNameIndex = 1;
        if (this.data.start_ecpm == null || this.data.start_ecpm.Count == 0)
        {
            Debug.Log("this.data.start_ecpm  is null，  没有配置|" + getAdType());
        }
        else
        {
            int lvl = level;
            if (lvl > this.data.start_ecpm.Count)
            {
                //如果等级超过 start_ecpm 的长度，就取最后一个
                lvl = this.data.start_ecpm.Count;
            }
            //等级从0开始算，减一
            lvl--;
            startEcpmGroupNameIndex = this.data.start_ecpm[lvl];
        }
        return startEcpmGroupNameIndex;
    }

    int getEcpmGroupName(int level, int startEcpmGroupIndex)
    {
        Level ld = getLevelData(level);

        // Positions at or past the list length are clamped to that length, so the final tier is
        // used; for example, position 6 in a 4-entry list reads index 3.
        if (startEcpmGroupIndex >= ld.level.Count)
        {
            //startEcpmGroupIndex超过levels的层级长度，按照最后填充
            startEcpmGroupIndex = ld.level.Count;
        }
        //起始的档位下标从1开始，填充到下标转换0开始下标取档位，减一
        return ld.level[startEcpmGroupIndex - 1];
    }

    /// <summary>
    /// Clamps level to levels.Count and returns the 1-based entry; it expects level to be at least
    /// 1 and levels to be non-empty, which getStartEcpmGroupName ensures before calling.
    /// </summary>
    Level getLevelData(int level)
    {
        int lvl = level;
        if (level >= this.data.levels.Count)
        {
            lvl = this.data.levels.Count;
        }

        return this.data.levels[lvl - 1];
    }

    /// <summary>
    /// 获取向上跳转次数
    /// </summary>
    public int upLayerNum(int level)
    {
        if (level <= 0)
        {
            level = 1;
        }
        data = getData();
        if (data != null)
        {
            int requestNum = getRequestNum();
            // Levels past the up_layers table use its last row.
            if (level >= data.up_layers.Count)
            {
                level = data.up_layers.Count;
            }

            UpLayer upLayer = data.up_layers[level - 1];

            // Each Layer is a [threshold, jump] pair, checked in order; the first threshold at or
            // above today's request count gives the jump. For example, pairs [3,1],[10,2] with 5
            // requests give 2. With no match or no config, the result is 2.
            for (int i = 0; i < upLayer.up_layer.Count; i++)
            {
                Layer layer = upLayer.up_layer[i];
                if (requestNum <= layer.layer[0])
                {
                    return layer.layer[1];
                }
            }
        }
        Debug.Log("获取向上跳转层级 走默认 =2");
        return 2;
    }

    /// <summary>
    /// 获取向下跳转次数
    /// </summary>
    public int downLayerNum(int level)
    {
        if (level <= 0)
        {
            level = 1;
        }
        data = getData();
        if (data != null)
        {
            // Levels past the length of down_layer use its last value; without config the count is
            // 1.
            if (level >= data.down_layer.Count)
            {
                level = data.down_layer.Count;
            }
            return data.down_layer[level - 1];
        } else
        {
            Debug.Log("获取向下跳转层级 走默认 =2" + "|" + getAdType());
            return 1;
        }

    }

    /// <summary>
    /// 向上跳转
    /// </summary>
    public int nextUpEcpmGroupName(int level, double real_ecpm)
    {
        // upLayerNum runs first and parses the config itself through getData.
        int up_layer = upLayerNum(level);
        data = getData();
        if (data != null)
        {
            int realEcpmIndexForLevel = getRealEcpmIndexForLevel(level, real_ecpm);
            // In a descending list, lower indices hold higher prices, so subtracting moves up and
            // stops at the top tier. Example: with [500,400,300,200], real_ecpm 350 gives index 1
            // (400), and a jump of 1 returns 500.
            realEcpmIndexForLevel -= up_layer;
            if (realEcpmIndexForLevel < 0)
            {
                realEcpmIndexForLevel = 0;
            }
            return getLevelData(level).level[realEcpmIndexForLevel];
        }
        Debug.Log("配置没到找到：level=" + level + ",real_ecpm=" + real_ecpm + "|" + getAdType());
        return -1;
    }

    /// <summary>
    /// 向下跳转
    /// </summary>
    public int nextDownEcpmGroupName(int level, double group_ecpm)
    {
        int down_layer = downLayerNum(level);
        data = getData();
        if (data != null)
        {
            int realEcpmIndexForLevel = getRealEcpmIndexForLevel(level, group_ecpm);
            // Adding moves toward lower prices, clamped to the last entry. Example: with
            // [500,400,300,200], group_ecpm 400 gives index 1; a down count of 1 returns 300, and
            // a count of 5 returns 200.
            realEcpmIndexForLevel += down_layer;

            Level ld = getLevelData(level);
            if (realEcpmIndexForLevel >= ld.level.Count)
            {
                realEcpmIndexForLevel = ld.level.Count - 1;
            }
            return ld.level[realEcpmIndexForLevel];
        }
        Debug.LogError("配置没到找到：level=" + level + ",group_ecpm=" + group_ecpm + "|" + getAdType());
        return -1;
    }

    // 查找断层真实的 档位，比如returnECPM为150，档位为[500,400,300,200]中的200
    public int getRealEcpmIndexForLevel(int level, double real_ecpm)
    {
        Level levelData = getLevelData(level);
        int lastIndex = levelData.level.Count - 1;
        // For a descending list, returns the index of an exact match, or else the index of the
        // last price above real_ecpm. A price above the first tier gives -1 (600 in the list
        // above), which nextUpEcpmGroupName and nextEcpmGroupNameForTime raise to 0 after
        // subtracting.
        for (int i = 0; i < levelData.level.Count; i++)
        {
            int ecpm = levelData.level[i];
            if (ecpm == real_ecpm)
            {
                lastIndex = i;
                break;
            }
            if (ecpm < real_ecpm)
            {
                lastIndex = i - 1;
                break;
            }
        }
        return lastIndex;
    }

    public int nextEcpmGroupNameForTime(int level, long last_time, int last_group_name)
    {
        data = getData();
        if (data != null)
        {
            // Only the upper bound of level is clamped here; each step_times entry is a [wait
            // threshold, step count] pair.
            if (level > data.step_times.Count)
            {
                level = data.step_times.Count;
            }
            StepTime st = data.step_times[level - 1];
            long time = Constant.GetTimeStamp(true);
            // The timestamp difference divided by 1000 is compared with the threshold; for
            // example, threshold 30 and a difference of 45000 pass, and a step of 1 then moves
            // last_group_name one tier higher.
            if ((time - last_time) / 1000 >= st.step_time[0])
            {
                //达到跳档时间
                int step = st.step_time[1];
                int realEcpmIndexForLevel = getRealEcpmIndexForLevel(level, last_group_name);
                realEcpmIndexForLevel -= step;
                if (realEcpmIndexForLevel < 0)
                {
                    realEcpmIndexForLevel = 0;
                }
                return getLevelData(level).level[realEcpmIndexForLevel];
            }
            // -1 here means the wait has not elapsed, and the -1 below means no config, so this
            // value alone does not tell the two apart.
            return -1;
        }
        return -1;
    }

}

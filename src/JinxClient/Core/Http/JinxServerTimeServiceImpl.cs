/*
 * Keeps the server clock as a millisecond offset from local UTC time, plus a battle counter, in
 * one shared instance.
 */
using System;
using System.Globalization;

public class JinxServerTimeServiceImpl
{
    public static readonly JinxServerTimeServiceImpl SharedJinxServerTimeService = new JinxServerTimeServiceImpl();
    public static readonly CultureInfo cultureInfo = CultureInfo.InvariantCulture;

    private long offsetMs;
    private int battleTimes;

    private static long LocalMs => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

    public long GetCurSvTimebyms()
    {
        return LocalMs + offsetMs;
    }

    public void SetSvTime(string svTimeMs, int zone)
    {
        // Server text 1000500 read at local time 1000000 stores 500, which GetCurSvTimebyms adds
        // back; text that is not an integer throws.
        offsetMs = long.Parse(svTimeMs, cultureInfo) - LocalMs;
    }

    public void SetRefreshRankTime(long time, bool isNotify)
    {
    }

    public void SetBattleTimes(bool isAdd)
    {
        battleTimes = isAdd ? battleTimes + 1 : 0;
    }

    public int GetBattleTimes()
    {
        return battleTimes;
    }
}

/*
 * Builds one PeiYinData per PeiYinType value on first use and hands out all of them;
 * RestCurPeiYinTypeDic drops that cache so the next call rebuilds it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class AudioConfig
{
    private Dictionary<PeiYinType, PeiYinData> curPeiYinTypeDic;

    private Dictionary<PeiYinType, PeiYinData> CurPeiYinTypeDic
    {
        get
        {
            if (curPeiYinTypeDic == null)
            {
                // ShowNameKey is PeiYin_ joined to the value's enum name.
                curPeiYinTypeDic = Enum.GetValues<PeiYinType>().ToDictionary(t => t, t => new PeiYinData { CurPeiYinType = t, ShowNameKey = "PeiYin_" + t });
            }
            return curPeiYinTypeDic;
        }
    }

    public List<PeiYinData> CurCanChoosePeiYinList()
    {
        return CurPeiYinTypeDic.Values.ToList();
    }

    public void RestCurPeiYinTypeDic()
    {
        curPeiYinTypeDic = null;
    }
}

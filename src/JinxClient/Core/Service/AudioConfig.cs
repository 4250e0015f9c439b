using System;
using System.Collections.Generic;
using System.Linq;

public class AudioConfig
{
    private Dictionary<PeiYinType, PeiYinData> curPeiYinTypeDic;

    private Dictionary<PeiYinType, PeiYinData> CurPeiYinTypeDic => curPeiYinTypeDic ??= Enum.GetValues<PeiYinType>()
        .ToDictionary(t => t, t => new PeiYinData { CurPeiYinType = t, ShowNameKey = "PeiYin_" + t });

    public List<PeiYinData> CurCanChoosePeiYinList()
    {
        return CurPeiYinTypeDic.Values.ToList();
    }

    public void RestCurPeiYinTypeDic()
    {
        curPeiYinTypeDic = null;
    }
}

using PreviewLabs;

/// <summary>The monthly card, a purchase: no purchase can be made here, so the save holds none.</summary>
public class YueKaDataManager
{
    private const string YueKaMiYao = "JinxYueKa";

    public string GetCurYiGouMaiYueKaIdWhitoutTimesTiaoJian()
    {
        return SunnyPlayerPrefs.Get("YueKaId", "");
    }

    public string GetCurYiGouMaiYueKaIdMiYao()
    {
        return YueKaMiYao;
    }

    public string GetConfigMiYao()
    {
        return "_" + YueKaMiYao;
    }

    public YueKaConfig GetYueKaConfig(string goodsId)
    {
        return new YueKaConfig { State = SunnyPlayerPrefs.Get<bool>("YueKa_" + goodsId) ? YueKaState.Active : YueKaState.None };
    }
}

using System;
using System.Collections.Generic;
using PreviewLabs;

public class JinxServiceFactory
{
    private static JinxServiceFactory _sharedFactory;
    private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

    public static bool isOldGuide => SunnyPlayerPrefs.Get("IsOldGuide", false);

    public static JinxServiceFactory SharedJinxServiceFactory()
    {
        return _sharedFactory ??= new JinxServiceFactory();
    }

    /// <summary>Drops every service, so that each reads the freshly loaded save.</summary>
    public void DestoryServiceFactory()
    {
        _sharedFactory = null;
    }

    private T Get<T>() where T : new()
    {
        object service;
        if (!services.TryGetValue(typeof(T), out service))
        {
            services[typeof(T)] = service = new T();
        }
        return (T)service;
    }

    public JinxUserInfoService GetJinxUserInfoService() => Get<JinxUserInfoServiceImpl>();
    public JinxGameDataService GetJinxGameDataService() => Get<JinxGameDataService>();
    public GameDataLocal GetGameDataLocal() => Get<GameDataLocal>();
    public AudioService GetAudioService() => Get<AudioService>();
    public AudioConfig GetCurAudioConfig() => Get<AudioConfig>();
    public UserIconDataService GetUserIconDataService() => Get<UserIconDataService>();
    public GameStatisticsServiceImpl GetGameStatisticsService() => Get<GameStatisticsServiceImpl>();
    public YueKaDataManager GetYueKaDataManager() => Get<YueKaDataManager>();
    public HuoBiDataService GetHuoBiDataService() => Get<HuoBiDataService>();
    public ZuoLuoDataService GetZuoLuoDataService() => Get<ZuoLuoDataService>();
    public ShanZhiDataService GetShanZhiDataService() => Get<ShanZhiDataService>();
    public JinxUserService GetJinxUserService() => Get<JinxUserService>();
    public NewbieGuideService GetNewbieGuideService() => Get<NewbieGuideService>();
    public FunctionOpenService GetFunctionOpenService() => Get<FunctionOpenService>();
    public JinxEventServiceImpl GetJinxEventService() => JinxEventServiceImpl.sharedInstance;
    public JinxMessageServiceImpl GetJinxMessageService() => Get<JinxMessageServiceImpl>();
}

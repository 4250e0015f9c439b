/*
 * Caches one object per service class in a shared factory, building each with new T() on first
 * request, so every getter but GetJinxEventService returns the same object until the factory is
 * dropped.
 */
using System;
using System.Collections.Generic;
using PreviewLabs;

public class JinxServiceFactory
{
    private static JinxServiceFactory _sharedFactory;
    /// <summary>
    /// Keyed by the concrete class, so a service reached through an interface getter is cached
    /// under its Impl type.
    /// </summary>
    private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

    public static bool isOldGuide => SunnyPlayerPrefs.Get("IsOldGuide", false);

    public static JinxServiceFactory SharedJinxServiceFactory()
    {
        if (_sharedFactory == null)
        {
            _sharedFactory = new JinxServiceFactory();
        }
        return _sharedFactory;
    }

    /// <summary>Drops every service, so that each reads the freshly loaded save.</summary>
    public void DestoryServiceFactory()
    {
        // Only the static field is cleared; objects already handed out stay usable, and the next
        // SharedJinxServiceFactory call starts with an empty cache.
        _sharedFactory = null;
    }

    private T Get<T>() where T : new()
    {
        object service;
        // new T() may call back into the factory, as AudioService does for GameDataLocal; this
        // works because the lookup is done before the constructor runs. A throwing constructor
        // stores nothing, so the next call retries.
        if (!services.TryGetValue(typeof(T), out service))
        {
            services[typeof(T)] = service = new T();
        }
        return (T)service;
    }

    public JinxUserInfoService GetJinxUserInfoService()
    {
        return Get<JinxUserInfoServiceImpl>();
    }

    public JinxGameDataService GetJinxGameDataService()
    {
        return Get<JinxGameDataService>();
    }

    public GameDataLocal GetGameDataLocal()
    {
        return Get<GameDataLocal>();
    }

    public AudioService GetAudioService()
    {
        return Get<AudioService>();
    }

    public AudioConfig GetCurAudioConfig()
    {
        return Get<AudioConfig>();
    }

    public UserIconDataService GetUserIconDataService()
    {
        return Get<UserIconDataService>();
    }

    public GameStatisticsServiceImpl GetGameStatisticsService()
    {
        return Get<GameStatisticsServiceImpl>();
    }

    public YueKaDataManager GetYueKaDataManager()
    {
        return Get<YueKaDataManager>();
    }

    public HuoBiDataService GetHuoBiDataService()
    {
        return Get<HuoBiDataService>();
    }

    public ZuoLuoDataService GetZuoLuoDataService()
    {
        return Get<ZuoLuoDataService>();
    }

    public ShanZhiDataService GetShanZhiDataService()
    {
        return Get<ShanZhiDataService>();
    }

    public JinxUserService GetJinxUserService()
    {
        return Get<JinxUserService>();
    }

    public NewbieGuideService GetNewbieGuideService()
    {
        return Get<NewbieGuideService>();
    }

    public FunctionOpenService GetFunctionOpenService()
    {
        return Get<FunctionOpenService>();
    }

    public JinxEventServiceImpl GetJinxEventService()
    {
        // DestoryServiceFactory therefore leaves this one alive;
        // JinxEventServiceImpl.ClearsharedInstance resets it instead.
        return JinxEventServiceImpl.sharedInstance;
    }

    public JinxMessageServiceImpl GetJinxMessageService()
    {
        return Get<JinxMessageServiceImpl>();
    }
}

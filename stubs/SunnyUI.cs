// Stand-in for SunnyUI's BaseConfig<TConfig>, which no registry here serves: only the Current that the program reads.
namespace Sunny.UI
{
    public class BaseConfig<TConfig> where TConfig : new()
    {
        public static TConfig Current { get; } = new TConfig();
    }
}

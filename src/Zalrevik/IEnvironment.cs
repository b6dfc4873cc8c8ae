namespace Zalrevik
{
    /// <summary>
    /// Read access to settings by key, as AbstractEnvironment answers it.
    /// </summary>
    public interface IEnvironment
    {
        string this[string key] { get; }

        string GetProperty(string key);

        T GetProperty<T>(string key);
    }
}

namespace calrabex.service
{
    /// <summary>
    /// Saves and loads the app settings, the user data and the version.
    /// </summary>
    public interface IStateService
    {
        bool IsPro { get; }

        bool TryLoadAppData(out AppData appData);

        bool TryLoadUserData(out UserData userData);

        void SaveAppData(AppData appData);

        void SaveValues(AppData appData, UserData userData);

        void SaveVersion(string value);
    }
}

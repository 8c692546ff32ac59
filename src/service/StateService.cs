/*
 * Persists app settings and user measurements in two places. Locale, measurement system and the
 * pro flag go to PlayerPrefs, and the user's body data goes to a JSON file under the persistent
 * data path. Each load method returns false when nothing has been saved yet and leaves its output
 * null.
 */
using UnityEngine;
using System.IO;
using System;

namespace calrabex.service
{

    [System.Serializable]
    public class AppData
    {
        public string msrtSystem;
        public string locale;
    }

    [System.Serializable]
    public class UserData
    {
        public string sex;
        public float height;
        public float weight;
        public float waist;
        public float neck;
        public float hip;
    }

    public class StateService : IStateService
    {
        private const string LOCAL_KEY = "local";
        private const string MSRM_KEY = "msrmSystem";
        private const string PRO_KEY = "pro";

        /// <summary>
        /// GetString returns an empty string for a missing key, so this is true only when the
        /// stored value is exactly "pro", as written by SaveVersion("pro").
        /// </summary>
        public bool IsPro => PlayerPrefs.GetString(PRO_KEY) == PRO_KEY;
        
        private readonly string storagePath = Application.persistentDataPath + Path.DirectorySeparatorChar + "userData.json";

        public bool TryLoadAppData(out  AppData appData) {
            appData = null;

            // Only the locale key decides whether app data exists; the measurement system is read
            // regardless and comes back empty if it was never set.
            if(!PlayerPrefs.HasKey(LOCAL_KEY)){
                return false;
            }
            
            appData = new AppData();
            appData.locale = PlayerPrefs.GetString(LOCAL_KEY);
            appData.msrtSystem = PlayerPrefs.GetString(MSRM_KEY);
            return true;
        }

        public bool TryLoadUserData(out UserData userData){
            userData = null;
            var file = new FileInfo(storagePath);
            if (!file.Exists)
            {
                return false;
            }
            using (var stream = new FileStream(storagePath, FileMode.Open))
            {
                using (TextReader reader = new StreamReader(stream))
                {
                    var json = reader.ReadToEnd();
                    // Builds a new UserData from the JSON; fields absent from the file keep their
                    // default values.
                    userData = JsonUtility.FromJson<UserData>(json);
                }
            }
            return true;
        }

        public void SaveAppData(AppData appData)
        {            
            PlayerPrefs.SetString(LOCAL_KEY, appData.locale);
            PlayerPrefs.SetString(MSRM_KEY, appData.msrtSystem);
            PlayerPrefs.Save();
        }
        
        public void SaveUserData(UserData userData){
            var json = JsonUtility.ToJson(userData);
            // FileMode.Create truncates an existing file, so each save fully replaces the previous
            // JSON.
            using (var stream = new FileStream(storagePath, FileMode.Create))
            {
                using (TextWriter writer = new StreamWriter(stream))
                {
                    writer.Write(json);
                }
            }
        }
        
        /// <summary>
        /// App data is written and flushed first, so if the file write then throws, the app data
        /// stays saved.
        /// </summary>
        public void SaveValues(AppData appData, UserData userData)
        {            
            SaveAppData(appData);
            SaveUserData(userData);
        }

        public void SaveVersion(string value)
        {
            // This stored value is what IsPro compares against "pro".
            PlayerPrefs.SetString(PRO_KEY, value);
        }
    }
}

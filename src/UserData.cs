using UnityEngine;

/// <summary>
/// Saved progress of the player, kept through PlayerPrefs.
/// </summary>
public class UserData {

    /// <summary>
    /// Progress of the new-player help. A new player starts at 2, the step NewHelp.Update waits
    /// for; NewHelp writes 3 when its last step shows.
    /// </summary>
    public static SavedInt IsNewHelp = new SavedInt("IsNewHelp", 2);

    public static int GetIsNewHelp()
    {
        return IsNewHelp.Value;
    }

    /// <summary>
    /// An int saved in PlayerPrefs under its key, read as defaultValue until one is written.
    /// </summary>
    public class SavedInt {
        private string mKey;
        private int mDefaultValue;

        public SavedInt(string key, int defaultValue)
        {
            mKey = key;
            mDefaultValue = defaultValue;
        }

        public int Value
        {
            get
            {
                return PlayerPrefs.GetInt(mKey, mDefaultValue);
            }
        }

        /// <summary>
        /// Writes the value; with save, PlayerPrefs also saves it to disk at once.
        /// </summary>
        public void SetValue(int value, bool save)
        {
            PlayerPrefs.SetInt(mKey, value);
            if (save)
            {
                PlayerPrefs.Save();
            }
        }
    }
}

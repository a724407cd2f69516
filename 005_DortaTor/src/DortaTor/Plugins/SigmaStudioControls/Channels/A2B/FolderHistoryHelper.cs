/*
 * Remembers, for each dialog key, the last folder the user chose, as one string value under a
 * fixed subkey of HKEY_CURRENT_USER. Reads fall back to the process's current directory when
 * nothing usable is stored. Writes create the subkey on first use.
 */
using Microsoft.Win32;
using System;
using System.IO;

namespace DortaTor.Plugins.SigmaStudioControls.Channels.A2B
{
    public static class FolderHistoryHelper
    {
        /// <summary>
        /// Relative to HKEY_CURRENT_USER, so each Windows user has separate history.
        /// </summary>
        private static readonly string LastSavedFolderPath = "Software\\DortaTor\\A2B Controls";

        // Names under which the stream import/export and the chip-capability file dialogs keep their last folder.
        public const string AudioStreamFolderName = "AudioStreamFolderName";
        public const string ChipCapabilityHistoryPath = "ChipCapabilityHistoryPath";

        public static void UpdateLastUsedFolder(string folderKey, string folderPath)
        {
            WriteToRegistry(folderKey, folderPath);
        }

        public static string ReadLastUsedFolder(string folderKey)
        {
            var path = ReadFromRegistry(folderKey);

            // For example, a key that was never written makes ReadFromRegistry return
            // string.Empty, so the caller gets Directory.GetCurrentDirectory(). A stored
            // whitespace-only path is treated the same way.
            if (string.IsNullOrWhiteSpace(path))
            {
                return Directory.GetCurrentDirectory();
            }
            else
            {
                return path;
            }
        }

        #region Private methods

        private static string ReadFromRegistry(string name)
        {
            RegistryKey rkey = Registry.CurrentUser.OpenSubKey(LastSavedFolderPath);
            if (rkey != null)
            {
                // Matching against the value names means a missing value gives string.Empty rather
                // than null. Convert.ToString also turns a non-string registry value into text.
                foreach (var keyName in rkey.GetValueNames())
                {
                    if (keyName == name)
                    {
                        return Convert.ToString(rkey.GetValue(name));
                    }
                }
            }
            return string.Empty;
        }

        private static void WriteToRegistry(string name, string value)
        {
            // The key is opened writable (second argument true) because SetValue needs write
            // access. CreateSubKey covers the first write, when the subkey doesn't exist yet.
            RegistryKey rkey = Registry.CurrentUser.OpenSubKey(LastSavedFolderPath, true);
            if (rkey == null)
            {
                rkey = Registry.CurrentUser.CreateSubKey(LastSavedFolderPath);
            }
            // Overwrites any earlier folder stored under the same name.
            rkey.SetValue(name, value);
            rkey.Close();
        }

        #endregion
    }
}

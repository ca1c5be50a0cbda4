/*
 * Reads and writes per-device settings in an INI file whose path each caller supplies, delegating
 * to DeviceFileIni. The typed getters parse the stored text and fall back to a caller-given
 * default.
 */
using System;
using PublicLibrary.Utils;

namespace PublicLibrary.Common
{
    public class DeviceConfigSetting
    {
        /// <summary>
        /// Each key string equals its constant name; VIP and NOT_VIP pairs keep separate stored
        /// values for the two states.
        /// </summary>
        public const string KEY_SOUND_SETTIG_VIP = "KEY_SOUND_SETTIG_VIP";
        public const string KEY_SOUND_OPEN_FLAG = "KEY_SOUND_OPEN_FLAG";
        public const string KEY_QUALITY_SETTIG_VIP = "KEY_QUALITY_SETTIG_VIP";
        public const string KEY_QUALITY_SETTIG_NOT_VIP = "KEY_QUALITY_SETTIG_NOT_VIP";
        public const string KEY_RESOLUTION_SETTIG_VIP = "KEY_RESOLUTION_SETTIG_VIP";
        public const string KEY_RESOLUTION_SETTIG_NOT_VIP = "KEY_RESOLUTION_SETTIG_NOT_VIP";
        public const string KEY_WATER_MARK_VIP = "KEY_WATER_MARK_VIP";
        public const string KEY_WATER_MASK_SHOW_TEXT_VIP = "KEY_WATER_MASK_SHOW_TEXT_VIP";
        public const string KEY_DECODING_MODE = "KEY_DECODING_MODE";
        public const string KEY_BRIGHTNESS_VIP = "KEY_BRIGHTNESS_VIP";
        public const string KEY_SATURATION_VIP = "KEY_SATURATION_VIP";
        public const string KEY_CONTRAST_VIP = "KEY_CONTRAST_VIP";

        /// <summary>
        /// A null value is written as an empty string.
        /// </summary>
        public static void SetKeyAndVal(string path, string key, string val)
        {
            DeviceFileIni.WriteConfig(path, key, val == null ? "" : val);
        }

        public static string GetStringValByKey(string path, string key)
        {
            return DeviceFileIni.ReadConfig(path, key);
        }

        /// <summary>
        /// defaultValue is passed to StringUtils.ParseBool. It is also returned, after logging, if
        /// reading or parsing throws.
        /// </summary>
        public static bool GetBoolValByKey(string path, string key, bool defaultValue = false)
        {
            try
            {
                return StringUtils.ParseBool(DeviceFileIni.ReadConfig(path, key), defaultValue);
            }
            catch (Exception ex)
            {
                Log.Error("The numeric format conversion of the read configuration file failed. " + ex.ToString());
            }
            return defaultValue;
        }

        /// <summary>
        /// Same pattern as GetBoolValByKey, for integers.
        /// </summary>
        public static int GetIntValByKey(string path, string key, int defaultValue = 0)
        {
            try
            {
                return StringUtils.ParseInt(DeviceFileIni.ReadConfig(path, key), defaultValue);
            }
            catch (Exception ex)
            {
                Log.Error("The numeric format conversion of the read configuration file failed. " + ex.ToString());
            }
            return defaultValue;
        }
    }
}

/*
 * Gives named keys and typed accessors over the key/value store behind FileIni, holding no state
 * of its own. Writes go straight to FileIni.WriteConfig and reads to FileIni.ReadConfig. The
 * getters differ in how they treat an unset value. The browser and watermark-colour getters fall
 * back to constants when the value is null or empty. The int and bool getters return the caller's
 * default if parsing throws. The flag getters count only a case-insensitive "true".
 */
using System;
using PublicLibrary.Utils;

namespace PublicLibrary.Common;

public class ConfigSetting
{
	/// <summary>
	/// Private keys are reachable only through this class's dedicated accessors; public keys can
	/// also be passed to the generic Set/Get methods.
	/// </summary>
	private const string KEY_LANGUAGE = "LANG";
	private const string KEY_COMPUTER_ID = "COMPUTER_ID";
	private const string KEY_INTERNATIONAL = "INTERNATIONAL";
	private const string KEY_COMPUTER_NAME = "COMPUTER_NAME";
	public const string KEY_ROCORD_SAVE_PATH = "KEY_ROCORD_SAVE_PATH";

	public const string KEY_APP_REMEMBER_OPEN = "APP_REMEMBER_OPEN";
	public const string KEY_IOS_IMPORTANT_NOTIFY_IC = "IOS_IMPORTANT_NOTIFY_IC";
	public const string KEY_IOS_IMPORTANT_NOTIFY_NO_TIP = "IOS_IMPORTANT_NOTIFY_NO_TIP";
	public const string KEY_IOS_CLICK_TO_SCREENCAST_TIP = "IOS_CLICK_TO_SCREENCAST_TIP";

	public const string KEY_ACCOUNT_ENCRYPTION = "ACC_MD5";
	public const string KEY_SESSION_CODE_ENCRYPTION = "SESS_CD_MD5";
	public const string KEY_SESSION_ID_ENCRYPTION = "SESS_ID_MD5";
	public const string KEY_SESSION_CLIENT_ID_ENCRYPTION = "SESS_CLI_ID_MD5";
	public const string KEY_SERVER_TIMEING_CHECK = "STCHECK_MD5";
	public const string KEY_WEB_REMEMBERME = "WEREM_MD5";

	public const string KEY_WATERMARK_COLOR = "WATERMARK_COLOR";

	public const string KEY_DEFAULT_BROWSER = "DEFAULT_BROWSER";

	public static void SetKeyAndVal(string key, string val)
	{
		// A null value is stored as an empty string, whereas the dedicated setters below pass
		// their value on unchanged.
		FileIni.WriteConfig(key, val ?? "");
	}
	public static string GetStringValByKey(string key)
	{
		return FileIni.ReadConfig(key);
	}
	/// <summary>
	/// If StringUtils.ParseBool throws, the error is logged with its full text and defaultValue is
	/// returned instead of the exception propagating.
	/// </summary>
	public static bool GetBoolValByKey(string key, bool defaultValue = false)
	{
		try
		{
			return StringUtils.ParseBool(FileIni.ReadConfig(key), defaultValue);
		}
		catch (Exception err)
		{
			Log.Error("The numeric format conversion of the read configuration file failed. " + err.ToString());
		}
		return defaultValue;
	}
	/// <summary>
	/// Same fallback as GetBoolValByKey: a parse exception is logged and defaultValue returned.
	/// </summary>
	public static int GetIntValByKey(string key, int defaultValue = 0)
	{
		try
		{
			return StringUtils.ParseInt(FileIni.ReadConfig(key), defaultValue);
		}
		catch (Exception err)
		{
			Log.Error("The numeric format conversion of the read configuration file failed. " + err.ToString());
		}
		return defaultValue;
	}

	public static void SetLanguage(string val)
	{
		FileIni.WriteConfig(KEY_LANGUAGE, val);
	}
	public static string GetLanguage()
	{
		return FileIni.ReadConfig(KEY_LANGUAGE);
	}

	public static void SetDefaultBrowser(string val)
	{
		FileIni.WriteConfig(KEY_DEFAULT_BROWSER, val);
	}

	public static string GetDefaultBrowser()
	{
		var v = FileIni.ReadConfig(KEY_DEFAULT_BROWSER);
		// An unset or empty entry yields Constants.SOFT_DEFAULT_BROWSER rather than the stored
		// value.
		if (StringUtils.IsNullOrEmpty(v))
		{
			return Constants.SOFT_DEFAULT_BROWSER;
		}
		return v;
	}

	public static void SetWatermarkColor(string val)
	{
		FileIni.WriteConfig(KEY_WATERMARK_COLOR, val);
	}

	public static string GetWatermarkColor()
	{
		var v = FileIni.ReadConfig(KEY_WATERMARK_COLOR);
		// Same fallback pattern as the browser: an empty entry gives GetWatermarkDefColor().
		if (StringUtils.IsNullOrEmpty(v))
		{
			return GetWatermarkDefColor();
		}
		return v;
	}

	public static string GetWatermarkDefColor()
	{
		return Constants.WATERMARK_DEF_COLOR;
	}

	/// <summary>
	/// Tests for the key itself through FileIni.ContainsKey rather than reading its value.
	/// </summary>
	public static bool ContainsUniqueCode()
	{
		return FileIni.ContainsKey(KEY_COMPUTER_ID);
	}

	public static void SetUniqueCode(string val)
	{
		FileIni.WriteConfig(KEY_COMPUTER_ID, val);
	}
	public static string GetUniqueCode()
	{
		return FileIni.ReadConfig(KEY_COMPUTER_ID);
	}

	public static bool ContainsInternational()
	{
		return FileIni.ContainsKey(KEY_INTERNATIONAL);
	}
	public static void SetInternational(string val)
	{
		FileIni.WriteConfig(KEY_INTERNATIONAL, val);
	}
	public static bool GetInternational()
	{
		// Only "true" in any letter case reads as true; for example "TRUE" gives true, while "1"
		// or "yes" gives false.
		return StringUtils.EqualsIgnoreCase(FileIni.ReadConfig(KEY_INTERNATIONAL), "true");
	}

	public static void SetClickToScreencastTip(string val)
	{
		FileIni.WriteConfig(KEY_IOS_CLICK_TO_SCREENCAST_TIP, val);
	}

	public static bool GetClickToScreencastTip()
	{
		return StringUtils.EqualsIgnoreCase(FileIni.ReadConfig(KEY_IOS_CLICK_TO_SCREENCAST_TIP), "true");
	}

	public static void SetComputerName(string val)
	{
		FileIni.WriteConfig(KEY_COMPUTER_NAME, val);
	}
	public static string GetComputerName()
	{
		return FileIni.ReadConfig(KEY_COMPUTER_NAME);
	}
}

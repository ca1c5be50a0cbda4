/*
 * Holds process-wide settings as static members: command, window-message and default-value codes,
 * file paths under the user's AppData and Documents folders, and server URLs. InitEnvParam must
 * run once at start-up. It ensures the config file and a device id exist, copies install-time
 * settings to the per-user folder, picks the server domain from the INTERNATIONAL setting and the
 * TEST_LEVEL user environment variable, and rebuilds each endpoint URL from that domain.
 * GetWebURLWithParams and GetAPIParams stamp requests with device id, version, language and
 * product id. The URL form also carries a session string that InitSessParam builds lazily.
 */
using System;
using System.IO;
using PublicLibrary.Model;
using System.Collections.Generic;
using PublicLibrary.Utils;
using System.Text;
using Microsoft.Win32;
using PublicLibrary.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;

namespace PublicLibrary.Common
{
    /// <summary>
    /// Static field initializers run in textual order, so a field built from another must stay
    /// below it or it will read null. Examples are the paths built from TEMP_PATH, the URLs built
    /// from the report server domain, and the browser flags built from REQUEST_SEPARATOR.
    /// </summary>
    public class Constants
    {
        public static int PRODUCT_ID_ANDROID = 24;
        public static int PRODUCT_ID_IOS = 29;
        /// <summary>
        /// Defaults to the iOS id; it is sent as pid in web URLs and as productId in API
        /// parameters.
        /// </summary>
        public static int PRODUCT_ID = PRODUCT_ID_IOS;

        public const string PROCESS_NAME = "TCDisplay";
        public const string PROCESS_NAME_IOS = "TCDisplay_IOS";
        public const string PROCESS_NAME_MANAGER = "Launcher";
        public const string SOFT_INTERNATIONAL_NAME = "TC Display";
        private const string STORED_TEMP_NAME = "TCDisplay";
        public const string PC_NAME = "DORTANEX-PC";

        public const int DEFAULT_BACKGROUND_LISTENER_TCP_PORT = 20059;
        public const string DEF_JSREQUEST_OBJ = "CefSharpRequest";

        /// <summary>
        /// Login states in increasing order: 0 not logged in, 1 logged in, 2 VIP.
        /// </summary>
        public const int LOGIN_STATUS_UNLOGIN = 0;
        public const int LOGIN_STATUS_LOGINED = 1;
        public const int LOGIN_STATUS_VIP = 2;

        public static long ClientCallTime { get; set; }
        public static bool SynClientCallTime { get; set; }

        public const string REQUEST_ACCOUNT_GET_INFO = "cmd_a=";
        public const string REQUEST_ACCOUNT_LOGOUT = "cmd_logout=";
        public const string REQUEST_REMEMBERME = "cmd_r=";
        public const string REQUEST_FORCED_OFFLINE = "cmd_offline";
        public const string REQUEST_OPEN_URL = "cmd_open=";

        public const string WEB_CALL_JS_LOGOUT = "web_js_logout";

        /// <summary>
        /// LOG_NEW_NAME carries a {0} placeholder for a format argument.
        /// </summary>
        public const string LOG_NAME = "tcds.log";
        public const string LOG_NEW_NAME = "tcds-{0}.log";

        /// <summary>
        /// 100 * 1024 * 1024 = 104,857,600 bytes.
        /// </summary>
        public static int MAX_LOG_SIZE = 100 * 1024 * 1024;

        /// <summary>
        /// Starts false; InitEnvParam overwrites it with the value read through ConfigSetting.
        /// </summary>
        public static bool INTERNATIONAL = false;

        public static bool DEVELOP_MODE = false;
        public static int DEVELOP_MODE_COUNT = 5;

        /// <summary>
        /// In milliseconds: 30 * 1000 is 30 seconds.
        /// </summary>
        public static int THTTP_GET_TIMEOUT = 30 * 1000;

        /// <summary>
        /// APP_RUN_PATH is the application base directory, which ends with a separator; the
        /// install-folder paths below append names to it directly.
        /// </summary>
        private static string APP_DATA_FOLDER = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        private static string APP_RUN_PATH = System.AppDomain.CurrentDomain.BaseDirectory;

        public static string WATERMARK_DEF_COLOR = "#9BDCDCDC";

        /// <summary>
        /// GetServerIp returns this marker in place of an address when the host cannot be found.
        /// </summary>
        public static string FLAG_HOSTNOTFOUND = "TCDS_HOSTNOTFOUND";

        public static bool EnableTimedPingServer { get; set; } = true;

        /// <summary>
        /// Matches percent-escapes written with lowercase hex, such as %2a, so UrlEncode can
        /// upper-case them.
        /// </summary>
        public static Regex REG_URL_ENCODING = new Regex("%[a-f0-9]{2}");
        /// <summary>
        /// File names, compared without extension, that ClearInvalidBrowserCache keeps;
        /// "Cookies.db" matches, "Cookies-journal" does not.
        /// </summary>
        private static List<string> FilterDelCache = new List<string>() { "Cookies" };

        public static char REQUEST_SEPARATOR = '&';
        public static string CUSTOM_PROTOCOL_HEADER = "tcds://";
        /// <summary>
        /// Each browser flag is the separator plus a cmd_br pair, e.g. "&amp;cmd_br=ie", ready to
        /// append to a request.
        /// </summary>
        public static string REQUEST_OPEN_URL_BY_DEFAULT = REQUEST_SEPARATOR + "cmd_br=default";
        public static string REQUEST_OPEN_URL_BY_IE = REQUEST_SEPARATOR + "cmd_br=ie";
        public static string REQUEST_OPEN_URL_BY_FIREFOX = REQUEST_SEPARATOR + "cmd_br=firefox";
        public static string REQUEST_OPEN_URL_BY_GOOGLE = REQUEST_SEPARATOR + "cmd_br=google";
        public static string REQUEST_OPEN_URL_BY_EDGE = REQUEST_SEPARATOR + "cmd_br=edge";
        public static string REQUEST_OPEN_URL_BY_360 = REQUEST_SEPARATOR + "cmd_br=360";

        public static ObservableCollection<InstalledBrowser> BROWSERS_COMBOBOX = new ObservableCollection<InstalledBrowser>();
        public static string SOFT_DEFAULT_BROWSER = "default";
        /// <summary>
        /// Starts as "default"; InitEnvParam replaces it with the stored browser choice.
        /// </summary>
        public static string USE_BROWSER = SOFT_DEFAULT_BROWSER;

        public const int MW_SINK_ON_LINE = 0;
        public const int MW_SINK_OFF_LINE = 1;
        public const int MW_VIDEO_SIZE_CHANGE = 2;
        public const int MW_VIDEO_QUALITY_CHANGE = 3;
        public const int MW_VIDEO_DEVICE_ID = 4;
        public const int MW_ERROR = 5;

        /// <summary>
        /// WM_SIZE, WM_SYSCOMMAND, WM_NCPAINT, WM_GETMINMAXINFO, WM_WINDOWPOSCHANGED, MF_REMOVE and
        /// the SC_ values equal the Win32 constants of the same names, so they must not be
        /// renumbered.
        /// </summary>
        public const int WM_SIZE = 5;
        public const int WM_SIZEING = 532;
        public const int WM_SIZE_START = 561;
        public const int WM_SIZE_END = 562;
        public const int WM_SYSCOMMAND = 0x0112;
        public const int MF_REMOVE = 0x00001000;
        public const int WM_NCPAINT = 0x0085;
        public const int WM_NCACTIVATE = 0x0086;
        public const int WM_NCCREATE = 0x0081;
        public const int SC_RESTORE = 0xF120;
        public const int SC_MOVE = 0xF010;
        public const int SC_CLICK = 0xF012;
        public const int SC_SIZE = 0xF000;
        public const int SC_MINIMIZE = 0xF020;
        public const int SC_MAXIMIZE = 0xF030;
        public const int SC_CLOSE = 0xF060;
        public const int WM_NCLBUTTONDBLCLKMAX = 0xF032;
        public const int WM_NCLBUTTONDBLCLKRESTORE = 0xF122;
        public const int WM_GETMINMAXINFO = 36;
        public const int WM_WINDOWPOSCHANGED = 71;
        public const int WM_NCLBUTTONDOWN = 0x00A1;
        public const int WM_NCLBUTTONUP = 0x00A2;
        public const int WM_SETFOCUS = 0x7;
        public const int WM_KILLFOCUS = 0x8;
        /// <summary>
        /// WM_WEB_MSG and the VM_ values are not Win32 constants; they are codes chosen by the
        /// program.
        /// </summary>
        public const int WM_WEB_MSG = 0x9122;
        public const int VM_CHANGE_UI = 0x1;
        public const int VM_OPEN_SETTING = 0x2;
        public const int VM_CHANGE_MOBILE = 0x3;
        public const int VM_CHANGE_SETTINGS = 0x4;

        /// <summary>
        /// V_ codes are grouped by upper byte: 0xA0 edit box, 0xB0 window and grid, 0xC0 settings,
        /// 0xD0 page changes, 0xF0 mobile. The settings group jumps from 0xC009 to 0xC010, so the
        /// values are distinct in hex but not consecutive.
        /// </summary>
        public const int V_OPEN_EDITBOX = 0xA001;
        public const int V_CLOSE_EDITBOX = 0xA002;
        public const int V_REFRESH_EDITBOX = 0xA003;
        public const int V_CLOSE_POPUP = 0xA004;
        public const int V_SETTING_SHOW_OR_HIDE = 0xB001;
        public const int V_GRID_FULL_OR_NORMAL = 0xB002;
        public const int V_GRID_SHOW_OR_HIDE = 0xB003;
        public const int V_WND_SHOW_OR_HIDE = 0xB004;
        public const int V_WND_CLOSE = 0xB005;
        public const int V_FULL_CHANGE = 0xB008;
        public const int V_CLOSE_BACK_TO_CONNECT = 0xB009;
        public const int V_FULL_SCREEN_FLAG = 0xC001;
        public const int V_RECORD_SCREEN_FLAG = 0xC002;
        public const int V_PAUSE_SCREEN_FLAG = 0xC003;
        public const int V_SETTING_CHANGE_RESOLUTION = 0xC004;
        public const int V_SETTING_CHANGE_QUALITY = 0xC005;
        public const int V_SETTING_CHANGE_SOUND_MODE = 0xC006;
        public const int V_PAUSE_SOUND_FLAG = 0xC007;
        public const int V_SETTING_CHANGE_WATERMARK = 0xC008;
        public const int V_SETTING_CHANGE_ENABLIE = 0xC009;
        public const int V_SETTING_PAUSE_SOUND_FLAG = 0xC010;
        public const int V_SETTING_SAVE_PAUSE_SOUND_FLAG = 0xC011;
        public const int V_SETTING_CHANGE_LANG = 0xC012;
        public const int V_SETTING_CHANGE_WATER_MASK_FLAG = 0xC013;
        public const int V_SETTING_CHANGE_DECODING_MODE = 0xC014;
        public const int V_SETTING_CHANGE_BRIGHTNESS = 0xC015;
        public const int V_SETTING_CHANGE_SATURATION = 0xC016;
        public const int V_SETTING_CHANGE_CONTRAST = 0xC017;
        public const int V_SETTING_SOUND_MODE_CLOSE_WND = 0xC018;
        public const int V_SETTING_HIDE_BORDER = 0xC019;
        public const int V_SETTING_CHANGE_WATER_MASK_COLOR = 0xC020;
        public const int V_CHANGE_PAGE = 0xD001;
        public const int V_CHANGE_PAGE_MAIN = 0xD002;
        public const int V_CHANGE_PAGE_DOWNLOAD = 0xD003;
        public const int V_CHANGE_PAGE_HELP = 0xD004;
        public const int V_CHANGE_PAGE_BROWSER_LOGIN = 0xD005;
        public const int V_CHANGE_PAGE_BROWSER_BUY = 0xD006;

        public const int V_MOBILE_CHANGE_SHOW_NAME = 0xF001;

        public const int SOUND_START_CONNECT = 1;
        public const int SOUND_PAUSE = 2;
        public const int SOUND_RESTORE = 3;
        public const int SOUND_DIS_CONNECT = 4;

        public const int DEFUALT_RESOLUTION_VAL = 480;
        public const int DEFUALT_QUALITY_VAL = 1;
        public const int DEFUALT_SOUND_MODE_VAL = 0;
        public const int DEFUALT_DECODING_MODE_VAL = 0;
        public const int DEFUALT_BRIGHTNESS_VAL = 0;
        /// <summary>
        /// The VIP variants of brightness, saturation and contrast default to 5, 5 and 8 instead of
        /// 0.
        /// </summary>
        public const int DEFUALT_BRIGHTNESS_VIP_VAL = 5;
        public const int DEFUALT_SATURATION_VAL = 0;
        public const int DEFUALT_SATURATION_VIP_VAL = 5;
        public const int DEFUALT_CONTRAST_VAL = 0;
        public const int DEFUALT_CONTRAST_VIP_VAL = 8;
        public const bool DEFUALT_WATER_MASK_SHOW_VAL = true;
        public const bool DEFUALT_SOUND_OPENED_VAL = false;

        /// <summary>
        /// Per-user working folder under roaming AppData, ending with a separator. LOG_PATH,
        /// RESOURCE_PATH and EXE_UPDATE_PATH also end with one, so a file name can be appended
        /// directly.
        /// </summary>
        public static string TEMP_PATH = APP_DATA_FOLDER + Path.DirectorySeparatorChar + "Dortanex-RT" + Path.DirectorySeparatorChar + STORED_TEMP_NAME + Path.DirectorySeparatorChar;
        public static string LOG_PATH = TEMP_PATH + "log" + Path.DirectorySeparatorChar;
        public static string RESOURCE_PATH = TEMP_PATH + "resource" + Path.DirectorySeparatorChar;
        public static string EXE_UPDATE_PATH = TEMP_PATH + "bin" + Path.DirectorySeparatorChar;
        public static string UPDATE_EXE = EXE_UPDATE_PATH + "DortanexCheckUpdate.exe";
        public static string INSTALLER_EXE = EXE_UPDATE_PATH + "DortanexInstaller.exe";
        public static string DEVICE_CONFIG_FILE = RESOURCE_PATH + "deviceini" + Path.DirectorySeparatorChar;
        public static string CONFIG_FILE = RESOURCE_PATH + "Config.ini";
        /// <summary>
        /// APP_RUN_ paths point into the install folder beside the executable; the per-user copies
        /// live under RESOURCE_PATH.
        /// </summary>
        public static string APP_RUN_SETTINGS_FILE = APP_RUN_PATH + "resource" + Path.DirectorySeparatorChar + "settings.properties";
        public static string APP_RUN_SETTINGS_FILE_KEY_VERSION = "version";
        public static string WEB_BROWER_CACHE_PATH = TEMP_PATH + Path.DirectorySeparatorChar + "webcache";

        /// <summary>
        /// Documents path with a trailing separator; the screenshot folder is built beneath it.
        /// </summary>
        public static string MYDOCUMENTS_PATH = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + Path.DirectorySeparatorChar;
        public static string SCREEN_SHOT_SAVED_FOLDER = MYDOCUMENTS_PATH + "TCDisplay" + Path.DirectorySeparatorChar + "Files" + Path.DirectorySeparatorChar + "Videos" + Path.DirectorySeparatorChar;
        /// <summary>
        /// The install-folder .reg file is the template; APP_TEMP_REG_FILE is the per-user copy
        /// whose placeholder gets rewritten.
        /// </summary>
        public static string APP_RUN_REG_FILE = APP_RUN_PATH + "resource" + Path.DirectorySeparatorChar + "important.reg";
        public static string APP_TEMP_REG_FILE = RESOURCE_PATH + "important.reg";

        private const string CONFIG_FILE_NAME = "Config.ini";
        private const string REG_FILE_NAME = "important.reg";
        /// <summary>
        /// Placeholder in the .reg text that SynInstallConfigsToTempFloder replaces with the
        /// running executable's path.
        /// </summary>
        private const string REG_FILE_SPECIAL_CHARACTERS = "##undefined##";

        /// <summary>
        /// Order matters: the computer id is stored before anything reads it, and install settings
        /// are synced before ConfigSetting.GetInternational reads the copied flag. TEST_LEVEL is
        /// parsed from the user-scope environment variable with 0 as the fallback. Any level other
        /// than 1 or 2 selects a non-test server.
        /// </summary>
        public static void InitEnvParam()
        {
            StoreComputerId();
            SynInstallConfigsToTempFloder();

            TEST_LEVEL = PublicLibrary.Utils.StringUtils.ParseInt(Environment.GetEnvironmentVariable("TEST_LEVEL", EnvironmentVariableTarget.User), 0);
            INTERNATIONAL = ConfigSetting.GetInternational();
            BROWSERS_COMBOBOX = PublicLibrary.Utils.BrowserUtils.GetBrowsers();
            USE_BROWSER = ConfigSetting.GetDefaultBrowser();
            // International builds use the international test servers for levels 1 and 2 and the
            // international main server otherwise; the else branch does the same with the
            // non-international servers. IS_TEST is true only for levels 1 and 2.
            if (INTERNATIONAL)
            {
                if (TEST_LEVEL == TEST_ENV_1)
                {
                    DORTANEX_REPORT_SERVER_DOMAIN = TCDS_SERVER_INTERNATIONAL_1;
                    IS_TEST = true;
                }
                else if (TEST_LEVEL == TEST_ENV_2)
                {
                    DORTANEX_REPORT_SERVER_DOMAIN = TCDS_SERVER_INTERNATIONAL_2;
                    IS_TEST = true;
                }
                else
                {
                    DORTANEX_REPORT_SERVER_DOMAIN = TCDS_SERVER_INTERNATIONAL;
                    IS_TEST = false;
                }
            }
            else
            {
                if (TEST_LEVEL == TEST_ENV_1)
                {
                    DORTANEX_REPORT_SERVER_DOMAIN = TCDS_SERVER_1;
                    IS_TEST = true;
                }
                else if (TEST_LEVEL == TEST_ENV_2)
                {
                    DORTANEX_REPORT_SERVER_DOMAIN = TCDS_SERVER_2;
                    IS_TEST = true;
                }
                else
                {
                    DORTANEX_REPORT_SERVER_DOMAIN = TCDS_SERVER;
                    IS_TEST = false;
                }
            }

            // The field initializers built these URLs from the initial domain; they are rebuilt
            // here to follow the domain just chosen.
            IndexUrl = DORTANEX_REPORT_SERVER_DOMAIN + "/CenterIndex";
            BuyVipUrl = DORTANEX_REPORT_SERVER_DOMAIN + "/CenterIndex";
            UserVipUrl = DORTANEX_REPORT_SERVER_DOMAIN + "/api.GetVipInfo";
            UserLogoutUrl = DORTANEX_REPORT_SERVER_DOMAIN + "/api.UserLogout";
            ReportStartSuccUrl = DORTANEX_REPORT_SERVER_DOMAIN + "/api.ReportStartSuccess";
            ImportantMsgUrl = DORTANEX_REPORT_SERVER_DOMAIN + "/api.GetImportantMsg";
            PublicLibrary.Utils.InternectCheckHelper.AddInterneturls(GetServerIp(IndexUrl));
            ClearInvalidBrowserCache(WEB_BROWER_CACHE_PATH);
        }

        public static string GetWebURLWithParams(string url, string account)
        {
            char mark = '?';
            if (url.Contains(mark.ToString()))
            {
                string[] marksplit = url.Split(mark);
                if (marksplit.Length > 0)
                {
                    url = marksplit[0];
                }
            }
            // The session string is built once and reused; InitSessParam runs only while it is
            // still null or empty.
            if (StringUtils.IsNullOrEmpty(SessStr))
            {
                InitSessParam();
            }
            url += "?p=tcds";
            url = url + "&t=" + TimeUtils.GetCurrentTimeMillis().ToString();
            url = url + "&account=" + UrlEncode(account, Encoding.UTF8);
            url = url + "&version=" + GetVersion();
            url = url + "&pid=" + PRODUCT_ID.ToString();
            url = url + "&language=" + LanguageUtils.GetCurrentLanguage();
            // bool.ToString gives "True" or "False", lowered here to "true" or "false".
            url = url + "&international=" + INTERNATIONAL.ToString().ToLower();
            url = url + "&deviceid=" + GetComputerId();
            url = url + "&s=" + SessStr;
            return url;
        }

        public static string GetBuyURLWithParams(string url, string account)
        {
            // Same URL as GetWebURLWithParams, with "&a=open_buy" appended after the session
            // parameter.
            url = GetWebURLWithParams(url, account) + "&a=open_buy";
            return url;
        }

        /// <summary>
        /// Builds the JSON by concatenation; every value, productId included, is a quoted string,
        /// e.g. "productId":"29".
        /// </summary>
        public static string GetAPIParams()
        {
            return "{\"deviceId\":\"" + GetComputerId()
                + "\", \"version\":\"" + GetVersion()
                + "\", \"language\":\"" + LanguageUtils.GetCurrentLanguage()
                + "\", \"international\":\"" + INTERNATIONAL.ToString().ToLower()
                + "\", \"productId\":\"" + PRODUCT_ID.ToString() + "\"}";
        }

        /// <summary>
        /// Copies the INTERNATIONAL value from settings.properties into ConfigSetting. The .reg
        /// template is copied only when no per-user copy exists, so an already rewritten copy is
        /// kept. Any exception is logged and swallowed, so InitEnvParam continues.
        /// </summary>
        private static void SynInstallConfigsToTempFloder()
        {
            try
            {
                PropertyOper settings = new PropertyOper(APP_RUN_SETTINGS_FILE);
                if (settings.ContainsKey("INTERNATIONAL"))
                {
                    ConfigSetting.SetInternational(settings["INTERNATIONAL"].ToString());
                }

                if (!File.Exists(APP_RUN_REG_FILE))
                {
                    Log.Error("The registration file of the software installation directory is missing!");
                }
                else
                {
                    if (!File.Exists(APP_TEMP_REG_FILE))
                    {
                        FileUtils.FileCoppy(APP_RUN_REG_FILE, APP_TEMP_REG_FILE);
                    }

                    string regContext = FileUtils.ReadFile(APP_TEMP_REG_FILE);
                    // Backslashes are doubled and the path is wrapped in escaped quotes, as .reg
                    // string values require. C:\A\b.exe becomes \"C:\\A\\b.exe\" \"%1\" in the
                    // file. After the write the placeholder is gone, so later runs keep the path
                    // from the first rewrite.
                    if (regContext.Contains(REG_FILE_SPECIAL_CHARACTERS))
                    {
                        string curExePath = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
                        curExePath = curExePath.Replace("\\", "\\\\");
                        regContext = regContext.Replace(REG_FILE_SPECIAL_CHARACTERS, "\\\"" + curExePath + "\\\" \\\"%1\\\"");
                        FileUtils.WriteFile(APP_TEMP_REG_FILE, regContext);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("Syn system file error. " + ex.ToString());
            }
        }

        /// <summary>
        /// JSON key names used inside the session string.
        /// </summary>
        private static string SESSION_ID_STRING = "session_id";
        private static string SESSION_CODE_STRING = "session_code";
        
        public static string SessionId { get; set; }
        public static string SessStr { get; set; }
        /// <summary>
        /// Millisecond timestamp of the last InitSessParam attempt; 0 means never.
        /// </summary>
        private static long initSessStart = 0;

        /// <summary>
        /// Levels 1 and 2 match TEST_ENV_1 and TEST_ENV_2 and pick test servers in InitEnvParam.
        /// </summary>
        public static int TEST_LEVEL = 0;
        private static int TEST_ENV_1 = 1;
        private static int TEST_ENV_2 = 2;
        public static bool IS_TEST = false;

        private static string TCDS_SERVER_1 = "http://203.0.113.48:8033";
        private static string TCDS_SERVER_2 = "http://10.11.0.166:8033";
        private static string TCDS_SERVER = "https://tcds.vendor.example";
        private static string TCDS_SERVER_INTERNATIONAL_1 = "https://tcmirror-global-test.vendor.example";
        private static string TCDS_SERVER_INTERNATIONAL_2 = "https://tcmirror-global-test.vendor.example";
        private static string TCDS_SERVER_INTERNATIONAL = "https://tcdisplay-global.vendor.example";

        /// <summary>
        /// Starts on the non-international main server; InitEnvParam may replace it.
        /// </summary>
        public static string DORTANEX_REPORT_SERVER_DOMAIN = TCDS_SERVER;
        public static string APK_DOWNLOAD_URL = "https://download.vendor.example/tcds/?t=source&o=android";
        private static string FAQ_URL = "https://www.vendor.example/tcds/qa/";
        /// <summary>
        /// {0} takes the current language code.
        /// </summary>
        private static string FAQ_INTERNATIONAL_URL = "https://www.vendor.example/{0}/tcdisplay/qa/";

        /// <summary>
        /// Built from the initial domain during static initialization; InitEnvParam rebuilds them.
        /// </summary>
        public static string IndexUrl = DORTANEX_REPORT_SERVER_DOMAIN + "/CenterIndex";
        public static string BuyVipUrl = DORTANEX_REPORT_SERVER_DOMAIN + "/CenterIndex";
        public static string UserVipUrl = DORTANEX_REPORT_SERVER_DOMAIN + "/api.GetVipInfo";
        public static string UserLogoutUrl = DORTANEX_REPORT_SERVER_DOMAIN + "/api.UserLogout";
        public static string ReportStartSuccUrl = DORTANEX_REPORT_SERVER_DOMAIN + "/api.ReportStartSuccess";
        public static string ImportantMsgUrl = DORTANEX_REPORT_SERVER_DOMAIN + "/api.GetImportantMsg";

        /// <summary>
        /// Creates an 11-character id, stores it encrypted, and packs it into SessStr as
        /// URL-encoded JSON. session_code is the lowercased result of DesUtils.generateMd5Str over
        /// the JSON holding only session_id, so it is computed before being added. initSessStart is
        /// set before the work, so a failed call still blocks retries for 5 seconds and leaves both
        /// values empty.
        /// </summary>
        public static void InitSessParam()
        {
            try
            {
                //5秒内已经初始化的，不需要再次初始化
                if (initSessStart != 0 && (TimeUtils.GetCurrentTimeMillis() - initSessStart) < 5000)
                {
                    return;
                }
                initSessStart = TimeUtils.GetCurrentTimeMillis();

                SessionId = DesUtils.generateString(11);
                ClientSessionIdEncrypToLocal(SessionId);
                Log.Info("InitSID. {" + SessionId + "}");
                JObject jsonObj = new JObject();
                jsonObj.Add(SESSION_ID_STRING, SessionId);
                jsonObj.Add(SESSION_CODE_STRING, DesUtils.generateMd5Str(JsonConvert.SerializeObject(jsonObj)).ToLower());
                SessStr = UrlEncode(JsonConvert.SerializeObject(jsonObj), Encoding.UTF8);
            }
            catch (Exception ex)
            {
                SessionId = "";
                SessStr = "";
                Log.Error("InitSID error. " + ex.ToString());
            }
        }

        /// <summary>
        /// Stores the id through DesUtils.Encrypt under KEY_SESSION_ID_ENCRYPTION, so
        /// GetClientSessionId can restore it later; failures are only logged.
        /// </summary>
        public static void ClientSessionIdEncrypToLocal(string val)
        {
            try
            {
                ConfigSetting.SetKeyAndVal(ConfigSetting.KEY_SESSION_ID_ENCRYPTION, DesUtils.Encrypt(val));
            }
            catch (Exception ex)
            {
                Log.Error("save client sid error. ", ex);
            }
        }

        /// <summary>
        /// Returns the in-memory id, or loads the stored one, decrypts it and caches it in
        /// SessionId. An empty stored value is returned without decryption.
        /// </summary>
        public static string GetClientSessionId()
        {
            if (PublicLibrary.Utils.StringUtils.IsNullOrEmpty(SessionId))
            {
                SessionId = ConfigSetting.GetStringValByKey(ConfigSetting.KEY_SESSION_ID_ENCRYPTION);
                if (!PublicLibrary.Utils.StringUtils.IsNullOrEmpty(SessionId))
                {
                    SessionId = DesUtils.Decrypt(SessionId);
                }
            }
            return SessionId;
        }

        public static string GetServerIp(string url)
        {
            string ip = "0.0.0.0";
            try
            {
                if (url.StartsWith("chrome-devtools"))
                {
                    Log.Warning("In debug tool mode.");
                    return "9.9.9.9";
                }
                Uri uri = new Uri(url);
                string host = uri.Host;
                System.Net.IPAddress address;
                if (System.Net.IPAddress.TryParse(host, out address))
                {
                    ip = host;
                    return ip;
                }
                var hostEntry = System.Net.Dns.GetHostEntry(uri.Host);
                if (hostEntry != null && hostEntry.AddressList != null && hostEntry.AddressList.Length > 0)
                {
                    ip = hostEntry.AddressList[0].ToString();
                    return ip;
                }
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                if (ex.ErrorCode == 11001)
                {
                    return FLAG_HOSTNOTFOUND;
                }
            }
            return ip;
        }

        /// <summary>
        /// Re-reads the version key from the install-folder settings.properties on every call.
        /// Returns "" if the file or key is missing or reading fails.
        /// </summary>
        public static string GetVersion()
        {
            string version = "";
            try
            {
                string propertiesFile = APP_RUN_SETTINGS_FILE;
                if (File.Exists(propertiesFile))
                {
                    PropertyOper settings = new PropertyOper(propertiesFile);
                    if (settings.ContainsKey(APP_RUN_SETTINGS_FILE_KEY_VERSION))
                    {
                        version = settings.getProperty(APP_RUN_SETTINGS_FILE_KEY_VERSION, "");
                    }
                    settings = null;
                }
            }
            catch (Exception ex)
            {
                Log.Error("Get current version error.  " + ex.ToString());
            }
            return version;
        }

        /// <summary>
        /// Falls back to a fixed id string when none is stored, so callers always get a non-empty
        /// value.
        /// </summary>
        public static string GetComputerId()
        {
            string computerId = ConfigSetting.GetUniqueCode();
            if (StringUtils.IsNullOrEmpty(computerId))
            {
                computerId = "{XXXXX-31A7-42D3-8937-7D6DE63468E9}_C18E60533CFEE0E300211A593D3592BF";
            }
            return computerId;
        }

        /// <summary>
        /// Three cases: with no config file, its folder and an empty file are created and a fresh
        /// id stored. An empty id entry is replaced, and a missing entry is added. A non-empty id
        /// is never replaced, so it stays stable across runs. File.Create returns an open stream,
        /// closed at once so this process does not hold the file.
        /// </summary>
        private static void StoreComputerId()
        {
            string fileName = CONFIG_FILE;
            if (!File.Exists(fileName))
            {
                if (!Directory.GetParent(fileName).Exists)
                {
                    Directory.CreateDirectory(Directory.GetParent(fileName).FullName);
                }
                string uniqueCode = DeviceIdentifier.Value();
                Log.Info("File.NotExists - Store computer Add id " + uniqueCode + ".");
                File.Create(fileName).Close();
                ConfigSetting.SetUniqueCode(uniqueCode);
            }
            else
            {
                if (ConfigSetting.ContainsUniqueCode())
                {
                    if (StringUtils.IsNullOrEmpty(ConfigSetting.GetUniqueCode()))
                    {
                        string uniqueCode = DeviceIdentifier.Value();
                        ConfigSetting.SetUniqueCode(uniqueCode);
                        Log.Info("File.Exists - Store computer Update id " + uniqueCode + ".");
                    }
                }
                else
                {
                    string uniqueCode = DeviceIdentifier.Value();
                    ConfigSetting.SetUniqueCode(uniqueCode);
                    Log.Info("File.Exists - Store computer Add id " + uniqueCode + ".");
                }
            }
        }
        /// <summary>
        /// Creates the parent folder if needed and an empty file, only when the path does not
        /// exist; an existing file is left untouched.
        /// </summary>
        public static void CreateDeviceIdConfig(string path)
        {
            if (!File.Exists(path))
            {
                if (!Directory.GetParent(path).Exists)
                {
                    Directory.CreateDirectory(Directory.GetParent(path).FullName);
                }
                File.Create(path).Close();
            }
        }

        /// <summary>
        /// Walks dir recursively, deleting every file whose extension-less name is not in
        /// FilterDelCache. A kept Cookies file falls into the else branch, where the recursive call
        /// finds no directory and does nothing. Exceptions are swallowed: one inside a nested call
        /// ends only that subtree, but a failed File.Delete here skips the rest of this level.
        /// </summary>
        private static void ClearInvalidBrowserCache(string dir)
        {
            try
            {
                if (Directory.Exists(dir)) //判断文件或文件夹是否存在
                {
                    string[] fileList = Directory.GetFileSystemEntries(dir);
                    foreach (string s in fileList)
                    {
                        if (File.Exists(s) && !FilterDelCache.Contains(Path.GetFileNameWithoutExtension(s)))
                        {
                            File.Delete(s);
                        }
                        else
                        {
                            ClearInvalidBrowserCache(s);
                        }
                    }
                    // Subdirectories are removed once emptied, so one still holding a kept Cookies
                    // file stays; the root cache folder itself is kept so the browser can reuse it.
                    if (!WEB_BROWER_CACHE_PATH.Equals(dir) && Directory.GetFileSystemEntries(dir).Length == 0)
                    {
                        Directory.Delete(dir, true);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// WebUtility.UrlEncode writes spaces as "+" and leaves *, ( and ) as is, so these are
        /// replaced. Any lowercase hex escape is then upper-cased. For example "a b(1)*" becomes
        /// "a%20b%281%29%2A". Null input returns null.
        /// </summary>
        public static string UrlEncode(string str, System.Text.Encoding e)
        {
            if (str == null) return null;
            var result = System.Net.WebUtility.UrlEncode(str)
                                              .Replace("+", "%20")
                                              .Replace("*", "%2A")
                                              .Replace("(", "%28")
                                              .Replace(")", "%29");
            return REG_URL_ENCODING.Replace(result, m => m.Value.ToUpperInvariant());
        }

        /// <summary>
        /// Reverses only the uppercase escapes for {, " and }, the form UrlEncode produces.
        /// "%7B%22k%22%7D" becomes {"k"}; every other escape stays encoded.
        /// </summary>
        public static string UrlDecode(string str, System.Text.Encoding e)
        {
            str = str.Replace("%7B", "{");
            str = str.Replace("%22", "\"");
            str = str.Replace("%7D", "}");
            return str;
        }

        /// <summary>
        /// zh-CN gets the fixed FAQ page; any other language code is inserted into the
        /// international pattern, e.g. "en" gives ".../en/tcdisplay/qa/".
        /// </summary>
        public static string GetFAQURL()
        {
            string currLanguage = PublicLibrary.Utils.LanguageUtils.GetCurrentLanguage();
            if (LanguageUtils.LANGUAGE_ZH_CN.Equals(currLanguage))
            {
                return FAQ_URL;
            }
            return string.Format(FAQ_INTERNATIONAL_URL, currLanguage);
        }
    }
}

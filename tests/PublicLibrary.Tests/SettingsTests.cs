using System.IO;
using PublicLibrary.Common;
using Xunit;

namespace PublicLibrary.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// xUnit creates a new class instance per test, so each test gets its own TestEnv.
        /// </summary>
        private readonly TestEnv env = new TestEnv();

        [Fact]
        public void ConfigSettingStoresValuesInConfigIni()
        {
            ConfigSetting.SetKeyAndVal("K", "v1");
            // A second write replaces the value, so the file holds only "K=v2".
            ConfigSetting.SetKeyAndVal("K", "v2");
            ConfigSetting.SetLanguage("en");
            ConfigSetting.SetComputerName("pc");
            Assert.Equal("v2", ConfigSetting.GetStringValByKey("K"));
            Assert.Equal("en", ConfigSetting.GetLanguage());
            Assert.Equal("pc", ConfigSetting.GetComputerName());
            Assert.Contains("K=v2", File.ReadAllLines(Constants.CONFIG_FILE));

            // These are the defaults before anything is set.
            Assert.Equal("default", ConfigSetting.GetDefaultBrowser());
            Assert.Equal("#9BDCDCDC", ConfigSetting.GetWatermarkColor());
            ConfigSetting.SetDefaultBrowser("firefox");
            Assert.Equal("firefox", ConfigSetting.GetDefaultBrowser());
        }

        [Fact]
        public void TypedGettersFallBackOnJunkAndFlagsNeedTrue()
        {
            // A value that does not parse as an int or bool falls back to the given default, as
            // does a missing key.
            ConfigSetting.SetKeyAndVal("N", "12");
            ConfigSetting.SetKeyAndVal("JUNK", "x1");
            Assert.Equal(12, ConfigSetting.GetIntValByKey("N"));
            Assert.Equal(7, ConfigSetting.GetIntValByKey("JUNK", 7));
            Assert.True(ConfigSetting.GetBoolValByKey("JUNK", true));
            Assert.Equal(3, ConfigSetting.GetIntValByKey("MISSING", 3));

            // Only "true" in any case counts as true; "yes" reads as false.
            ConfigSetting.SetInternational("TRUE");
            Assert.True(ConfigSetting.GetInternational());
            ConfigSetting.SetInternational("yes");
            Assert.False(ConfigSetting.GetInternational());
            ConfigSetting.SetClickToScreencastTip("True");
            Assert.True(ConfigSetting.GetClickToScreencastTip());
        }

        [Fact]
        public void UniqueCodeStoredEmptyIsContained()
        {
            // ContainsUniqueCode tests for the key, so a key stored with an empty value counts as
            // present.
            Assert.False(ConfigSetting.ContainsUniqueCode());
            ConfigSetting.SetUniqueCode("");
            Assert.True(ConfigSetting.ContainsUniqueCode());
            Assert.Equal("", ConfigSetting.GetUniqueCode());
        }

        [Fact]
        public void DeviceSettingsKeepEachDeviceFileApart()
        {
            string first = env.Dir + "deviceini" + Path.DirectorySeparatorChar + "A.ini";
            string second = env.Dir + "deviceini" + Path.DirectorySeparatorChar + "B.ini";
            // The deviceini folder does not exist yet; CreateDeviceIdConfig must create both
            // folder and file.
            Constants.CreateDeviceIdConfig(first);
            Constants.CreateDeviceIdConfig(second);
            Assert.True(File.Exists(first));

            DeviceConfigSetting.SetKeyAndVal(first, DeviceConfigSetting.KEY_DECODING_MODE, "1");
            DeviceConfigSetting.SetKeyAndVal(second, DeviceConfigSetting.KEY_DECODING_MODE, "2");
            // A null value is read back as "".
            DeviceConfigSetting.SetKeyAndVal(first, DeviceConfigSetting.KEY_SOUND_OPEN_FLAG, null);
            DeviceConfigSetting.SetKeyAndVal(first, DeviceConfigSetting.KEY_DECODING_MODE, "3");

            Assert.Equal(3, DeviceConfigSetting.GetIntValByKey(first, DeviceConfigSetting.KEY_DECODING_MODE));
            Assert.Equal(2, DeviceConfigSetting.GetIntValByKey(second, DeviceConfigSetting.KEY_DECODING_MODE));
            Assert.Equal("", DeviceConfigSetting.GetStringValByKey(first, DeviceConfigSetting.KEY_SOUND_OPEN_FLAG));
            // The second file never got the sound flag, so the default applies: keys do not leak
            // between device files.
            Assert.True(DeviceConfigSetting.GetBoolValByKey(second, DeviceConfigSetting.KEY_SOUND_OPEN_FLAG, true));
            // Three writes over two keys leave two lines, because rewriting a key replaces its
            // line.
            Assert.Equal(2, File.ReadAllLines(first).Length);
        }
    }
}

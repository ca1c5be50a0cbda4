using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;
using PublicLibrary.Common;
using Xunit;

namespace PublicLibrary.Tests
{
    /// <summary>
    /// One folder for the class: InitSessParam skips a call within 5 seconds of the last, so the
    /// session stored by one test is the one the next reads.
    /// </summary>
    public class RequestTests : IClassFixture<TestEnv>
    {
        public RequestTests(TestEnv env)
        {
            // This runs before each test, and "3.1.4" comes back as the version parameter.
            File.WriteAllText(Constants.APP_RUN_SETTINGS_FILE, "version=3.1.4\n");
        }

        [Fact]
        public void WebUrlCarriesParamsAndSession()
        {
            ConfigSetting.SetLanguage("en");
            // The query of the given URL is replaced: "old=1" must not appear.
            string url = Constants.GetWebURLWithParams("https://host.test/page?old=1", "bob");

            Assert.StartsWith("https://host.test/page?p=tcds&t=", url);
            // Splitting on "&" and "=" works because values are URL-encoded; "s" is decoded before
            // being parsed as JSON.
            var query = url.Substring(url.IndexOf('?') + 1).Split('&').Select(p => p.Split('=')).ToDictionary(p => p[0], p => p[1]);
            // The parameter order is part of what is expected.
            Assert.Equal(new[] { "p", "t", "account", "version", "pid", "language", "international", "deviceid", "s" }, query.Keys);
            Assert.Equal("bob", query["account"]);
            Assert.Equal("3.1.4", query["version"]);
            Assert.Equal("en", query["language"]);
            Assert.Equal(Constants.GetComputerId(), query["deviceid"]);
            JObject session = JObject.Parse(Uri.UnescapeDataString(query["s"]));
            string id = (string)session["session_id"];
            Assert.Equal(Constants.SessionId, id);
            // session_code is the lowercase hex MD5 of the compact JSON {"session_id":"<id>"}.
            Assert.Equal(Md5("{\"session_id\":\"" + id + "\"}"), (string)session["session_code"]);

            // The buy URL is the given URL with "&a=open_buy" appended.
            Assert.EndsWith("&a=open_buy", Constants.GetBuyURLWithParams(url, "bob"));
            JObject api = JObject.Parse(Constants.GetAPIParams());
            Assert.Equal(Constants.GetComputerId(), (string)api["deviceId"]);
            Assert.Equal("3.1.4", (string)api["version"]);

            // The FAQ URL follows the language: "en" gets the English path, and "zh-CN" gets the
            // other.
            Assert.Equal("https://www.vendor.example/en/tcdisplay/qa/", Constants.GetFAQURL());
            ConfigSetting.SetLanguage("zh-CN");
            Assert.Equal("https://www.vendor.example/tcds/qa/", Constants.GetFAQURL());
        }

        [Fact]
        public void SessionIdIsStoredEncryptedAndReadBack()
        {
            Constants.InitSessParam();
            string id = Constants.SessionId;
            // The id has 11 characters, and it is stored encrypted, never as plain text.
            Assert.Equal(11, id.Length);
            string stored = ConfigSetting.GetStringValByKey(ConfigSetting.KEY_SESSION_ID_ENCRYPTION);
            Assert.NotEqual("", stored);
            Assert.NotEqual(id, stored);

            // Clearing SessionId makes GetClientSessionId read back and decrypt the stored value.
            Constants.SessionId = "";
            Assert.Equal(id, Constants.GetClientSessionId());
        }

        [Fact]
        public void ServerIpOfUrl()
        {
            Assert.Equal("192.0.2.7", Constants.GetServerIp("http://192.0.2.7:8033/x"));
            Assert.Equal("127.0.0.1", Constants.GetServerIp("http://localhost/x"));
            Assert.Equal("9.9.9.9", Constants.GetServerIp("chrome-devtools://devtools/page"));
            Assert.Equal(Constants.FLAG_HOSTNOTFOUND, Constants.GetServerIp("http://no-such-host.invalid/"));
        }

        [Fact]
        public void UrlEncodingFollowsRfc3986()
        {
            // A space becomes %20, not "+", and ( ) * are encoded too. Null input gives null.
            Assert.Equal("a%20b%28%29%2A%7B%22", Constants.UrlEncode("a b()*{\"", Encoding.UTF8));
            Assert.Null(Constants.UrlEncode(null, Encoding.UTF8));
            Assert.Equal("{\"k\"%3A1}", Constants.UrlDecode(Constants.UrlEncode("{\"k\":1}", Encoding.UTF8), Encoding.UTF8));
        }

        private static string Md5(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                // "x2" gives lowercase two-digit hex, the form session_code is compared against.
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
            }
        }
    }
}

using System;
using System.Globalization;
using System.IO;
using System.Threading;
using LanguageSelect;
using ZigBeeDemo;
using Xunit;

namespace ZigBeeDemo.Tests
{
    /// <summary>
    /// Job 1, start-up (App.OnStartup, a WPF class, so its steps are taken here one by one): the profile is
    /// seeded from the files shipped beside the program, then the language service sets the language kept there.
    /// Job 6, the updater: what ucUpdater hands LiveUpdater (the update URLs of the Version file, the program's
    /// title, version and company) and the copy of LiveUpdater into the data folder.
    /// </summary>
    public class StartupTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "zbstart-" + Guid.NewGuid().ToString("N"));
        private readonly string startup = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
        private readonly CultureInfo uiCulture = Thread.CurrentThread.CurrentUICulture;

        public StartupTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentUICulture = uiCulture;
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ShippedFilesSeedTheProfileAndTheLanguageIsSet()
        {
            string profile = Path.Combine(dir, "Profile.ini");
            string langs = startup + "\\Config\\Langs\\Langs";
            string langsInitialize = startup + "\\Config\\Langs\\LangsInitialize.ini";
            foreach (string key in new[] { "SUPPORT_LANGUAGES_NAME", "SUPPORT_LANGUAGES_TEXT" })
            {
                iProfile.SetValue("Langs", key, iProfile.GetValue("Langs", key, langsInitialize), profile);
            }
            iProfile.SetValue("Langs", "Culture", iProfile.GetValue("Langs", "Culture", langs), profile);
            iProfile.SetValue("Globalization", "Command", iProfile.GetValue("Globalization", "Command", startup + "\\Profile"), profile);
            Assert.Empty(iProfile.GetKeysList("GaugeName", startup + "\\GaugeConfig.ini"));

            string gauges = Path.Combine(dir, "GaugeConfig.ini");
            File.WriteAllText(gauges, "[GaugeName]\r\n02A938B0=Line 1\r\n02A938B1=Line 2\r\n");
            Assert.Equal(new[] { "02A938B0", "02A938B1" }, iProfile.GetKeysList("GaugeName", gauges).ToArray());

            SoftwareLangService.Initialize(langsInitialize, profile, System.Drawing.Color.Black);
            SoftwareLangService.SetLanguage();

            Assert.Equal("en-US", iProfile.GetValue("Langs", "Culture", profile));
            Assert.Equal("en-US", Thread.CurrentThread.CurrentUICulture.Name);
            Assert.Equal("en-US,zh-CHS,zh-CHT,ko-KR", iProfile.GetValue("Langs", "SUPPORT_LANGUAGES_NAME", profile));
            Assert.Equal("false", iProfile.GetValue("Globalization", "Command", profile));
        }

        [Fact]
        public void TheUpdaterGetsItsUrlsAndTheProgramsIdentityAndIsCopiedToTheDataFolder()
        {
            // GlobalParameters.SoftwareUpdateProfileFilePath is the Version file beside the program (here the
            // test host is the program, so the file beside the tests is read).
            Assert.EndsWith("\\Version", GlobalParameters.SoftwareUpdateProfileFilePath);
            string version = startup + "\\Version";
            string zipUrl = iProfile.GetValue("Update", "UpdateZipURL", version);
            string iniUrl = iProfile.GetValue("Update", "INIURL", version);
            Assert.StartsWith("http://127.0.0.1", zipUrl);
            Assert.EndsWith(".zip", zipUrl);
            Assert.StartsWith("http://127.0.0.1", iniUrl);

            Assert.Equal("Telveria Land Wireless", GlobalParameters.AssemblyTitle);
            Assert.Equal("Telveria", ((System.Reflection.AssemblyCompanyAttribute)Attribute.GetCustomAttribute(typeof(GlobalParameters).Assembly, typeof(System.Reflection.AssemblyCompanyAttribute))).Company);
            System.Version ver = GlobalParameters.AssemblyVersion;
            Assert.Equal("1.0.0", string.Format("{0}.{1}.{2}", ver.Major, ver.Minor, ver.Build));

            string bundled = Path.Combine(dir, "LiveUpdater");
            string data = Path.Combine(dir, "data");
            Directory.CreateDirectory(bundled);
            Directory.CreateDirectory(data);
            File.WriteAllText(Path.Combine(bundled, "LiveUpdater.exe"), "updater");
            Assert.True(FileCover.SetUpdateFile(bundled, data));
            Assert.Equal("updater", File.ReadAllText(Path.Combine(data, "LiveUpdater.exe")));
        }
    }
}

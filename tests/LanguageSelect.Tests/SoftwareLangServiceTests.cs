using System;
using System.Globalization;
using System.IO;
using System.Threading;
using LanguageSelect;
using Xunit;

namespace LanguageSelect.Tests
{
    /// <summary>
    /// Start-up of 006 and 014: the shipped language list, the language kept in the language file, and the UI
    /// culture set from it.
    /// </summary>
    public class SoftwareLangServiceTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "langs-" + Guid.NewGuid().ToString("N"));
        private readonly string initializeFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "Langs", "LangsInitialize.ini");
        private readonly CultureInfo uiCulture = Thread.CurrentThread.CurrentUICulture;

        public SoftwareLangServiceTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentUICulture = uiCulture;
            Directory.Delete(dir, true);
        }

        [Fact]
        public void SetLanguageTakesTheKeptLanguageAndSetsTheUICulture()
        {
            string profile = Path.Combine(dir, "Profile.ini");
            File.WriteAllText(profile, "[Globalization]\r\nCommand=false\r\n[Langs]\r\nCulture=zh-CHS\r\n");

            SoftwareLangService.Initialize(initializeFile, profile, System.Drawing.Color.Black);
            SoftwareLangService.SetLanguage();

            Assert.True(SoftwareLangService.IsMultiLangsSupport);
            Assert.Equal("zh-CHS", SoftwareLangService.CurrentLanguageName);
            Assert.Equal("zh-CHS", Thread.CurrentThread.CurrentUICulture.Name);
            Assert.Contains("Command=false", File.ReadAllText(profile));
        }

        [Fact]
        public void AMissingOrUnsupportedLanguageFallsBackAndIsKept()
        {
            // 006 copies the shipped Lang.ini (Culture empty) as its language file on the first start.
            string languageFile = Path.Combine(dir, "Lang.ini");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "Langs", "Lang.ini"), languageFile);
            SoftwareLangService.Initialize(initializeFile, languageFile, System.Drawing.Color.Black);
            SoftwareLangService.SetLanguage();
            string chosen = SoftwareLangService.CurrentLanguageName;
            Assert.Contains(chosen, new[] { "en-US", "zh-CHS", "zh-CHT", "ko-KR" });
            Assert.Contains("Culture=" + chosen, File.ReadAllText(languageFile));

            File.WriteAllText(languageFile, "[Langs]\r\nCulture=xx-XX\r\n");
            SoftwareLangService.SetLanguage();
            Assert.Equal(chosen, SoftwareLangService.CurrentLanguageName);
        }

        [Fact]
        public void OneLanguageIsNotMultiLanguage()
        {
            string single = Path.Combine(dir, "LangsInitialize.ini");
            File.WriteAllText(single, "[Langs]\r\nSUPPORT_LANGUAGES_NAME=en-US\r\nSUPPORT_LANGUAGES_TEXT=English\r\n");
            SoftwareLangService.Initialize(single, Path.Combine(dir, "Lang.ini"), System.Drawing.Color.Black);
            SoftwareLangService.SetLanguage();
            Assert.False(SoftwareLangService.IsMultiLangsSupport);
            Assert.Equal("en-US", SoftwareLangService.CurrentLanguageName);
        }
    }
}

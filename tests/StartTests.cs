/*
 * Checks start-up without a main window: loading the language file, creating or repairing the
 * settings file, and reading the server port from the registry. Before building a new LAComBase,
 * tests null the cached _clsConfiguration so that the settings file is read again. Tests that
 * change the language switch back to ENU in a finally block so that later tests start in English.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using LicenseAccountConsole;
using LicenseAccountConsole.Configuration;
using LicenseAccountConsole.Configuration.XML;
using Microsoft.Win32;
using Xunit;

namespace LicenseAccountConsole.Tests
{
    /// <summary>
    /// Builds no main window; each test creates LAComBase directly or calls Program through
    /// reflection.
    /// </summary>
    public class StartTests
    {
        /// <summary>
        /// Registry key whose ServerPort value the port lookup reads.
        /// </summary>
        private const string cPORT_KEY = @"SOFTWARE\MINOZA\DSSPlayerPro\License Manager";

        [Fact]
        public void MissingLanguageFileStopsTheStart()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                // Selects a language code for which no language file is installed.
                Ui.UseLanguage("XXX");
                try
                {
                    // Start-up reports failure through InitFlg and shows exactly one message.
                    Assert.False(new LAComBase().InitFlg);
                    Assert.StartsWith("Your specified language is not installed", Assert.Single(dialogs.Messages));
                }
                finally
                {
                    Ui.UseLanguage("ENU");
                }
            }
        }

        [Fact]
        public void FirstStartUsesAndKeepsTheSystemLanguage()
        {
            // Deleting the settings file and clearing the cache makes this behave like a first
            // start.
            File.Delete(LMLicenseManagerXML.convAbsoluteFilePath("LMConfig.xml"));
            Ui.Set(typeof(LMOptionConfiguration), "_clsConfiguration", null);
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // The system language is taken from the thread culture here, so ja-JP stands for a
            // Japanese system.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("ja-JP");
            try
            {
                // The menu texts come out in Japanese with no setting saved.
                Assert.Equal("ファイル(&F)", new LAComBase().toolbarFile);
                // The language taken from the culture is written to the new settings file.
                Assert.Contains("<Language>JPN</Language>", File.ReadAllText(LMLicenseManagerXML.convAbsoluteFilePath("LMConfig.xml")));
            }
            finally
            {
                // Both the culture and the language are restored even when an assertion fails.
                Thread.CurrentThread.CurrentCulture = culture;
                Ui.UseLanguage("ENU");
            }
        }

        [Fact]
        public void StartKeepsTheDefaultAndRewritesABrokenOrIncompleteSettingsFile()
        {
            string path = LMLicenseManagerXML.convAbsoluteFilePath("LMConfig.xml");
            // 途中で切れたファイル、Option要素のないファイル、General要素のないファイル
            foreach (string content in new[] { "<LicenseManagerConfigurations><Option><General><Language>JPN",
                "<LicenseManagerConfigurations version=\"1.0\"/>", "<LicenseManagerConfigurations><Option/></LicenseManagerConfigurations>" })
            {
                // Each broken file is written before the cache is cleared, so the next start reads
                // it.
                File.WriteAllText(path, content);
                Ui.Set(typeof(LMOptionConfiguration), "_clsConfiguration", null);
                // Each case falls back to English, even the truncated file that names JPN.
                Assert.Equal("&File", new LAComBase().toolbarFile);
                // The file is rewritten with a complete ENU setting.
                Assert.Contains("<Language>ENU</Language>", File.ReadAllText(path));
            }
        }

        [Fact]
        public void WithoutServerPortTheStartShowsSYSERRC07()
        {
            // CreateSubKey opens the key, or creates it if missing, and false keeps DeleteValue
            // from throwing when ServerPort is already absent.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(cPORT_KEY))
            {
                key.DeleteValue("ServerPort", false);
            }
            using (Dialogs dialogs = new Dialogs())
            {
                // GetPortNum is private and static on Program, so it is called through reflection
                // on the assembly's type.
                Assert.False((bool)Ui.Call(typeof(LAFrmMain).Assembly.GetType("LicenseAccountConsole.Program"), "GetPortNum"));
                Assert.Equal(new[] { new LAComBase().SYSERRC07 }, dialogs.Messages);
            }
        }
    }

    /// <summary>The main window as Program opens it with a port.</summary>
    public class MainWindowTests : ConsoleTest
    {
        [Fact]
        public void MainWindowOpensFirstConsoleInTheGlossaryTexts()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                Open();
                LAFrmMain main = Main;

                // The title starts with the product name and the machine name.
                Assert.StartsWith("License Manager - " + Environment.MachineName, main.Text);
                Assert.Equal(new[] { "&File", "&Action", "&View", "&Window", "&Help" },
                    new[] { "FileTSItem", "ActionTMItem", "ViewTSItem", "WindowTSItem", "HelpTSItem" }.Select(n => Ui.Get<ToolStripItem>(main, n).Text));
                TreeNode root = Ui.Get<TreeView>(ActiveConsole, "treeView").Nodes[0];
                // The root node shows the DNS host name, which can differ from
                // Environment.MachineName.
                Assert.Equal("PC(" + Dns.GetHostName() + ")", root.Text);
                Assert.Equal(new[] { "License", "Users" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(new[] { "License Key", "Licenses", "Module", "Registration Date" },
                    ActiveConsole.lvwLicense.Columns.Cast<ColumnHeader>().Select(c => c.Text));
                Assert.True(ActiveConsole.Visible);
                // The first console opens maximized.
                Assert.Equal(FormWindowState.Maximized, ActiveConsole.WindowState);
                Assert.Empty(dialogs.Messages);
            }
        }
    }
}

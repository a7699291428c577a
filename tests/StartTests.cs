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
    public class StartTests
    {
        private const string cPORT_KEY = @"SOFTWARE\MINOZA\DSSPlayerPro\License Manager";

        private sealed class Started : ConsoleTest
        {
            public LAFrmMain Open()
            {
                base.Open();
                return Main;
            }

            public LAFrmConsole First
            {
                get { return ActiveConsole; }
            }
        }

        [Fact]
        public void MainWindowOpensFirstConsoleInTheGlossaryTexts()
        {
            using (Started started = new Started())
            using (Dialogs dialogs = new Dialogs())
            {
                LAFrmMain main = started.Open();

                Assert.StartsWith("License Manager - " + Environment.MachineName, main.Text);
                Assert.Equal(new[] { "&File", "&Action", "&View", "&Window", "&Help" },
                    new[] { "FileTSItem", "ActionTMItem", "ViewTSItem", "WindowTSItem", "HelpTSItem" }.Select(n => Ui.Get<ToolStripItem>(main, n).Text));
                TreeNode root = Ui.Get<TreeView>(started.First, "treeView").Nodes[0];
                Assert.Equal("PC(" + Dns.GetHostName() + ")", root.Text);
                Assert.Equal(new[] { "License", "Users" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(new[] { "License Key", "Licenses", "Module", "Registration Date" },
                    started.First.lvwLicense.Columns.Cast<ColumnHeader>().Select(c => c.Text));
                Assert.True(started.First.Visible);
                Assert.Equal(FormWindowState.Maximized, started.First.WindowState);
                Assert.Empty(dialogs.Messages);
            }
        }

        [Fact]
        public void MissingLanguageFileStopsTheStart()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                Ui.UseLanguage("XXX");
                try
                {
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
            File.Delete(LMLicenseManagerXML.convAbsoluteFilePath("LMConfig.xml"));
            Ui.Set(typeof(LMOptionConfiguration), "_clsConfiguration", null);
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("ja-JP");
            try
            {
                Assert.Equal("ファイル(&F)", new LAComBase().toolbarFile);
                Assert.Contains("<Language>JPN</Language>", File.ReadAllText(LMLicenseManagerXML.convAbsoluteFilePath("LMConfig.xml")));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                Ui.UseLanguage("ENU");
            }
        }

        [Fact]
        public void WithoutServerPortTheStartShowsSYSERRC07()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(cPORT_KEY))
            {
                key.DeleteValue("ServerPort", false);
            }
            using (Dialogs dialogs = new Dialogs())
            {
                Assert.False((bool)Ui.Call(typeof(LAFrmMain).Assembly.GetType("LicenseAccountConsole.Program"), "GetPortNum"));
                Assert.Equal(new[] { new LAComBase().SYSERRC07 }, dialogs.Messages);
            }
        }
    }
}

/*
 * Exercises the main window's menu and toolbar jobs: options, the About box, the MDI window limit
 * and layouts, tree history, view modes and column sorting, help file choice and exit. Registry
 * values under HKLM supply the install path and the user information, and each test that sets them
 * deletes them again in a finally block. The settings file is read straight from disk to check
 * what the next start will use.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LicenseAccountConsole;
using LicenseAccountConsole.Configuration;
using LicenseAccountConsole.Configuration.XML;
using Microsoft.Win32;
using Xunit;

namespace LicenseAccountConsole.Tests
{
    /// <summary>Options, About, window, history, view and help jobs of the main window.</summary>
    public class WindowTests : ConsoleTest
    {
        /// <summary>
        /// Install key whose Path value is the root of the language help folders; its
        /// UserInformation subkey holds the values shown by About.
        /// </summary>
        private const string cINSTALL_KEY = @"SOFTWARE\Minoza\DSSPlayerPro\License Manager\Install";
        private const string cUSER_KEY = cINSTALL_KEY + @"\UserInformation";

        /// <summary>
        /// Reads the settings file as saved on disk, not the cached configuration.
        /// </summary>
        private static string SavedConfiguration()
        {
            return File.ReadAllText(LMLicenseManagerXML.convAbsoluteFilePath("LMConfig.xml"));
        }

        [Fact]
        public void OptionsSavesTheChosenLanguageForTheNextStart()
        {
            Open();
            string[] languages = null;
            string shown = null;
            // The first handler serves the first Options dialog and the second handler the next
            // one.
            using (Dialogs dialogs = new Dialogs(form =>
            {
                ComboBox combo = Ui.Get<ComboBox>(form, "cboLanguage");
                languages = combo.Items.Cast<string>().ToArray();
                shown = combo.Text;
                // Index 1 is Japanese in the list checked below.
                combo.SelectedIndex = 1;
                // Setting SelectedIndex in code does not raise SelectionChangeCommitted, so the
                // handler is raised by hand.
                Ui.Call(combo, "OnSelectionChangeCommitted", EventArgs.Empty);
                Ui.Get<Button>(form, "btnOk").PerformClick();
            }, form =>
            {
                // The second opening picks English and then cancels, so JPN must stay saved.
                Ui.Get<ComboBox>(form, "cboLanguage").SelectedIndex = 0;
                Ui.Get<Button>(form, "btnCancel").PerformClick();
            }))
            {
                Ui.Click(Main, "FileOption");
                Assert.Equal(new[] { "English", "日本語" }, languages);
                Assert.Equal("English", shown);
                // OK shows a notice that the new language takes effect only after a restart.
                Assert.Equal(new[] { "The new language is used after License Manager is restarted." }, dialogs.Messages);
                Assert.Contains("<Language>JPN</Language>", SavedConfiguration());

                Ui.Click(Main, "FileOption");
                Assert.Contains("<Language>JPN</Language>", SavedConfiguration());
            }

            // A new start reads the settings file afresh.
            Ui.Set(typeof(LMOptionConfiguration), "_clsConfiguration", null);
            Main.Close();
            // A new main window on the same port stands for the next start and must come up in
            // Japanese.
            Main = new LAFrmMain(Service.Port);
            Assert.Equal("ファイル(&F)", Ui.Get<ToolStripItem>(Main, "FileTSItem").Text);
            Assert.Equal("ライセンスキー", Main.clsCon.lvwLicense.Columns[0].Text);
        }

        /// <summary>
        /// Records the title, version, user and company label texts, then closes the box.
        /// </summary>
        private string[] About()
        {
            string[] labels = null;
            using (new Dialogs(form =>
            {
                labels = new[] { form.Text, Ui.Get<Label>(form, "lblVersion").Text, Ui.Get<Label>(form, "lblUserID").Text, Ui.Get<Label>(form, "lblCompanyName").Text };
                Ui.Get<Button>(form, "btnOK").PerformClick();
            }))
            {
                Ui.Click(Main, "HelpAboutLicense");
            }
            return labels;
        }

        [Fact]
        public void AboutShowsVersionAndTheRegisteredUser()
        {
            Open();
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(cUSER_KEY))
            {
                key.SetValue("UserName", "Hanako");
                key.SetValue("CompanyName", "Example Co.");
            }
            try
            {
                // The expected version is the assembly's informational version attribute.
                Assert.Equal(new[] { "About License Manager", "Version " + typeof(LAFrmMain).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion, "User ID : Hanako", "Company name : Example Co." }, About());
            }
            finally
            {
                // The user key is removed even if the assertion fails.
                Registry.LocalMachine.DeleteSubKeyTree(cUSER_KEY);
            }
            // With no user key, the labels keep their prefixes followed by empty values.
            Assert.Equal(new[] { "User ID : ", "Company name : " }, About().Skip(2));
        }

        [Fact]
        public void NewWindowStopsAtTenAndTheLayoutsArrangeThem()
        {
            Open();
            // Nine more clicks on top of the first console reach ten windows, and the item must
            // stay enabled until then.
            for (int i = 1; i < 10; i++)
            {
                Assert.True(Ui.Get<ToolStripItem>(Main, "WindowNewWindow").Enabled);
                Ui.Click(Main, "WindowNewWindow");
            }
            Assert.Equal(10, Main.MdiChildren.Length);
            // At ten windows the New Window item is disabled.
            Assert.False(Ui.Get<ToolStripItem>(Main, "WindowNewWindow").Enabled);

            // Cascade restores every window to Normal and gives them all one size.
            Ui.Click(Main, "WindowCascade");
            Assert.All(Main.MdiChildren, f => Assert.Equal(FormWindowState.Normal, f.WindowState));
            Assert.Single(Main.MdiChildren.Select(f => f.Size).Distinct());
            // Horizontal tiling gives each of the ten a different top and one shared width.
            Ui.Click(Main, "WindowTH");
            Assert.Equal(10, Main.MdiChildren.Select(f => f.Top).Distinct().Count());
            Assert.Single(Main.MdiChildren.Select(f => f.Width).Distinct());
            Main.MdiChildren[0].WindowState = FormWindowState.Minimized;
            // Arrange Icons leaves a minimized window minimized.
            Ui.Click(Main, "WindowArrangeIcons");
            Assert.Equal(FormWindowState.Minimized, Main.MdiChildren[0].WindowState);
        }

        [Fact]
        public void BackAndForwardFollowTheTreeHistory()
        {
            Open();
            // Selecting License and then Users makes two history entries, so only Back is enabled.
            Select(0);
            Select(1);
            Assert.True(Main.TSbtnBack.Enabled);
            Assert.False(Main.TSbtnForward.Enabled);

            // Back returns to License and shows the license list; Forward goes back to Users.
            Ui.Click(Main, "TSbtnBack");
            Assert.Equal("License", Tree.SelectedNode.Text);
            Assert.True(ActiveConsole.lvwLicense.Visible);
            Assert.False(Main.TSbtnBack.Enabled);
            Assert.True(Main.TSbtnForward.Enabled);

            Ui.Click(Main, "TSbtnForward");
            Assert.Equal("Users", Tree.SelectedNode.Text);
            Assert.True(ActiveConsole.lvwAccount.Visible);
            Assert.False(Main.TSbtnForward.Enabled);

            // The switch hides the tree and shows it again on a second click.
            Ui.Click(Main, "TSbtnShowHideSwitch");
            Assert.False(Tree.Visible);
            Ui.Click(Main, "TSbtnShowHideSwitch");
            Assert.True(Tree.Visible);
        }

        [Fact]
        public void ViewModesAndColumnSortingApplyToTheShownList()
        {
            Open();
            ListView licenses = ActiveConsole.lvwLicense;
            Ui.Click(Main, "ViewLargeIcons");
            Assert.Equal(View.LargeIcon, licenses.View);
            Ui.Click(Main, "ViewSmallIcons");
            Assert.Equal(View.SmallIcon, licenses.View);
            Ui.Click(Main, "ViewList");
            Assert.Equal(View.List, licenses.View);
            Ui.Click(Main, "ViewDetail");
            Assert.Equal(View.Details, licenses.View);

            // The first click on the key column sorts ascending and a second click reverses the
            // order.
            Ui.Call(licenses, "OnColumnClick", new ColumnClickEventArgs(0));
            Assert.Equal(new[] { "1D2A0005-7731-9C40", "2T5C0002-6604-E1D7", "4D7F0003-1180-2B95" }, licenses.Items.Cast<ListViewItem>().Select(i => i.Text));
            Ui.Call(licenses, "OnColumnClick", new ColumnClickEventArgs(0));
            Assert.Equal(new[] { "4D7F0003-1180-2B95", "2T5C0002-6604-E1D7", "1D2A0005-7731-9C40" }, licenses.Items.Cast<ListViewItem>().Select(i => i.Text));

            // After switching to Users, view changes apply only to the account list; the license
            // list stays in Details.
            Select(1);
            ListView accounts = ActiveConsole.lvwAccount;
            Ui.Click(Main, "ViewList");
            Assert.Equal(View.List, accounts.View);
            Assert.Equal(View.Details, licenses.View);
            Ui.Call(accounts, "OnColumnClick", new ColumnClickEventArgs(0));
            // Sorting the account list by its first column gives the names in ascending order.
            Assert.Equal(new[] { "ito", "sato", "suzuki", "takahashi", "tanaka" }, accounts.Items.Cast<ListViewItem>().Select(i => i.Text));
        }

        [Fact]
        public void HelpFileIsTheLanguagesOwnOrElseTheEnglishOne()
        {
            // A temporary install folder holds empty help files for both JPN and ENU.
            string install = Path.Combine(Path.GetTempPath(), "install-" + Guid.NewGuid());
            string japanese = Path.Combine(install, "i18n", "JPN", "LicenseManager.chm");
            string english = Path.Combine(install, "i18n", "ENU", "LicenseManager.chm");
            Directory.CreateDirectory(Path.GetDirectoryName(japanese));
            Directory.CreateDirectory(Path.GetDirectoryName(english));
            File.WriteAllText(japanese, "");
            File.WriteAllText(english, "");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(cINSTALL_KEY))
            {
                key.SetValue("Path", install);
            }
            try
            {
                Open("JPN");
                // With the language's own file present, the Japanese help file is chosen.
                Assert.Equal(japanese, Main.HelpFilePath);
                // Any message shown by the two help commands is captured so that it does not block
                // the test.
                using (new Dialogs())
                {
                    Ui.Click(Main, "HelpContents");
                    Ui.Click(Main, "TSbtnHelp");
                }

                // With the Japanese file gone, a reopened window falls back to the English help
                // file.
                File.Delete(japanese);
                Main.Close();
                Open("JPN");
                Assert.Equal(english, Main.HelpFilePath);
            }
            finally
            {
                // The install key and the temporary folder are removed even if an assertion fails.
                Registry.LocalMachine.DeleteSubKeyTree(cINSTALL_KEY);
                Directory.Delete(install, true);
            }
        }

        [Fact]
        public void ExitEndsTheProgramAndKeepsTheSettings()
        {
            Open("JPN");
            Ui.Click(Main, "FileExit");
            // DoEvents lets the close triggered by Exit finish before the window is checked.
            Application.DoEvents();
            Assert.True(Main.IsDisposed);
            // The language saved before exit is still in the settings file.
            Assert.Contains("<Language>JPN</Language>", SavedConfiguration());
            // Main is cleared because the window is already disposed.
            Main = null;
        }
    }
}

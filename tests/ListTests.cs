/*
 * Drives the console windows through their list jobs against the service held by the ConsoleTest
 * base, then checks list rows, status bar text and captured message boxes. Each test opens the
 * main window with Open, picks a tree node with Select and clicks menu items by name through Ui.
 * Dialogs records the message texts shown inside its using block, and the handlers given to it
 * fill in and close any dialog the console opens. Several tests reach private members by name
 * through Ui.Call, Ui.Get and Ui.Set, so renaming those members breaks the tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using LicenseAccountConsole;
using Xunit;

namespace LicenseAccountConsole.Tests
{
    /// <summary>The console's list jobs against the license service stand-in.</summary>
    public class ListTests : ConsoleTest
    {
        /// <summary>
        /// Index of the License node under the tree root, as Select takes it; Users follows it at
        /// index 1.
        /// </summary>
        private const int cLICENSE = 0;
        private const int cUSERS = 1;

        /// <summary>
        /// Uses the parameterless ToString, so expected timestamps follow the current culture's
        /// date format rather than a fixed pattern.
        /// </summary>
        private static string Date(int year, int month, int day, int hour, int minute, int second)
        {
            return new DateTime(year, month, day, hour, minute, second).ToString();
        }

        /// <summary>
        /// Gives the first-column text of each account row in display order, so filter, delete and
        /// sort results can be compared as plain name arrays.
        /// </summary>
        private string[] Names()
        {
            return ActiveConsole.lvwAccount.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        [Fact]
        public void LicenseListShowsKeysCountsModulesAndSums()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                Open();
                Select(cLICENSE);
                // Each expected row joins its column texts with '|', in the order the rows appear
                // in the list.
                Assert.Equal(new[] {
                    "1D2A0005-7731-9C40|5|Dictation|" + Date(2026, 1, 4, 9, 15, 0),
                    "4D7F0003-1180-2B95|3|Dictation|" + Date(2026, 2, 11, 13, 42, 10),
                    "2T5C0002-6604-E1D7|2|Transcription|" + Date(2026, 3, 2, 8, 0, 5),
                }, Ui.Rows(ActiveConsole.lvwLicense));
                // The sum is traced from the rows above: Dictation 5 + 3 = 8, Transcription 2,
                // total 10.
                Assert.Equal("Licenses: 10 { Dictation : 8 / Transcription : 2 }", Main.Statuslbl.Text);
                // An empty list means that no message box was shown at any point in the job.
                Assert.Empty(dialogs.Messages);
            }
        }

        [Fact]
        public void AccountListShowsUsersAndCountsByModuleAndStatus()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                Open();
                Select(cUSERS);
                Assert.True(ActiveConsole.lvwAccount.Visible);
                Assert.Equal(5, ActiveConsole.lvwAccount.Items.Count);
                // Only the first row is checked in full; the other four are covered by the count
                // and the status sums.
                Assert.Equal("sato|PC-SATO (192.0.2.11)|Connected|" + Date(2026, 12, 1, 9, 1, 2) + "|Dictation", Ui.Rows(ActiveConsole.lvwAccount)[0]);
                // Traced the same way: Dictation 2 connected + 1 disconnected and Transcription 1
                // + 1 give 5 accounts in all.
                Assert.Equal("User accounts: 5   { Dictation : Connected:2 Disconnected:1 / Transcription : Connected:1 Disconnected:1 }", Main.Statuslbl.Text);
                Assert.Empty(dialogs.Messages);
            }
        }

        [Fact]
        public void ViewFiltersOnlineAndOfflineUsersInJapanese()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                // Runs in Japanese, yet rows are compared by account name only, so the check does
                // not depend on the translated status texts.
                Open("JPN");
                Select(cUSERS);
                Ui.Click(Main, "ViewOnlineUsers");
                // The three Connected accounts remain, in their original order.
                Assert.Equal(new[] { "sato", "takahashi", "ito" }, Names());
                Ui.Click(Main, "ViewOfflineUsers");
                Assert.Equal(new[] { "suzuki", "tanaka" }, Names());
                Ui.Click(Main, "ViewAllUsers");
                // View All brings back all five rows after the two filters.
                Assert.Equal(5, Names().Length);
                Assert.Empty(dialogs.Messages);
            }
        }

        [Fact]
        public void ContextMenuDeletesTheFocusedAccount()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                Open();
                Select(cUSERS);
                // The second row is taken; the delete acts on the focused item, so focus and
                // selection are both set, and DoEvents lets the list handle them before the menu
                // click.
                ListViewItem suzuki = ActiveConsole.lvwAccount.Items[1];
                suzuki.Focused = true;
                suzuki.Selected = true;
                Application.DoEvents();
                Ui.Click(ActiveConsole, "cmsDelAccount");
                Assert.Equal(new[] { "sato", "takahashi", "tanaka", "ito" }, Names());
                // The service is asked directly, so this shows that the account is gone on the
                // service side as well as from the list.
                Assert.DoesNotContain("suzuki", Service.Send("get_all_accounts"));
                Assert.Empty(dialogs.Messages);
            }
        }

        [Fact]
        public void RefreshFetchesTheListAgainInEveryConsole()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                Open();
                // A second console is opened so that the refresh must reach both MDI children.
                Ui.Click(Main, "WindowNewWindow");
                // The key is added on the service behind the consoles' backs, so only a new fetch
                // can show it.
                Service.Send("set_license", "<lid><license>3D000010-ABCD</license></lid>");
                Ui.Click(Main, "TSbtnRefresh");
                foreach (LAFrmConsole console in Main.MdiChildren.Cast<LAFrmConsole>())
                {
                    // The new key must be the last row in every console, which shows that each one
                    // fetched its list again.
                    Assert.StartsWith("3D000010-ABCD|16|Dictation|", Ui.Rows(console.lvwLicense).Last());
                }
                Assert.Empty(dialogs.Messages);
            }
        }

        [Fact]
        public void ExportWritesTheShownAccountsAsCsv()
        {
            // A fresh GUID in the name keeps runs from overwriting one another's export.
            string file = Path.Combine(Path.GetTempPath(), "accounts-" + Guid.NewGuid() + ".csv");
            // The handler reaches the save dialog's inner form through its owner field, types the
            // path into the file name box and presses save.
            using (Dialogs dialogs = new Dialogs(form =>
            {
                object dialog = Ui.Get<object>(form, "owner");
                Ui.Get<ComboBox>(dialog, "fileNameComboBox").Text = file;
                Ui.Get<Button>(dialog, "openSaveButton").PerformClick();
            }))
            {
                Open();
                Select(cUSERS);
                // Only the offline accounts are shown, so the export must hold just those two
                // rows.
                Ui.Click(Main, "ViewOfflineUsers");
                Ui.Click(Main, "FileExport");
                Assert.Empty(dialogs.Messages);
            }
            // Blank lines are dropped, and the file is deleted before the assertion so that a
            // failure does not leave it behind.
            string[] lines = File.ReadAllLines(file, Encoding.UTF8).Where(l => l.Length > 0).ToArray();
            File.Delete(file);
            // The export starts with a title line holding the DNS host name, then the node name
            // and the column headers.
            Assert.Equal(new[] {
                "License Manager," + Dns.GetHostName(),
                "Users",
                "Account Name,PC Name,Status,Last Access,Module",
                "suzuki,PC-SUZUKI (192.0.2.12),Disconnected," + Date(2026, 11, 28, 17, 30, 15) + ",Dictation",
                "tanaka,PC-TANAKA (192.0.2.14),Disconnected," + Date(2026, 11, 30, 12, 0, 0) + ",Transcription",
            }, lines);
        }

        /// <summary>Opens File > License Registration, enters the keys and presses OK, then Cancel if it is still open.</summary>
        private string[] Register(string dictation, string transcription)
        {
            // OK is pressed first; a refused key leaves the form shown, so Cancel is pressed as
            // well so that the modal call returns.
            using (Dialogs dialogs = new Dialogs(form =>
            {
                Ui.Get<TextBox>(form, "txtDictation").Text = dictation;
                Ui.Get<TextBox>(form, "txtTranscription").Text = transcription;
                Ui.Get<Button>(form, "btnOK").PerformClick();
                if (!form.IsDisposed && form.Visible)
                {
                    Ui.Get<Button>(form, "btnCancel").PerformClick();
                }
            }))
            {
                Ui.Click(Main, "FileLR");
                // The menu item must be enabled again once the dialog has closed.
                Assert.True(Main.FileLR.Enabled);
                return dialogs.Messages.ToArray();
            }
        }

        [Fact]
        public void RegistrationAddsAcceptedKeysAndReportsRefusedOnes()
        {
            Open();
            // Both keys are accepted with no message and are appended after the three existing
            // rows, at indexes 3 and 4.
            Assert.Empty(Register("5D000004-NEW", "6T00000A-NEW"));
            string[] rows = Ui.Rows(ActiveConsole.lvwLicense);
            Assert.StartsWith("5D000004-NEW|4|Dictation|", rows[3]);
            Assert.StartsWith("6T00000A-NEW|10|Transcription|", rows[4]);

            // The same Dictation key a second time is refused, with the module name put before the
            // message.
            Assert.Equal(new[] { "Dictation The license key could not be registered." }, Register("5D000004-NEW", ""));
            Assert.Equal(new[] { "Transcription The license key could not be registered." }, Register("", "7T00ZZZZ"));
            // With both boxes empty, the user is asked to enter a key and nothing is sent.
            Assert.Equal(new[] { "Enter a license key to register." }, Register("", ""));

            // A dialog left undisposed after a message is finalized later, and under Mono that can end the program.
            Assert.True(Ui.Get<Form>(Main, "clsReg").IsDisposed);
            // Finalizers are forced to run now, so a dialog left undisposed would show its effect
            // inside this test.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // None of the refused attempts added a row: 3 existing rows + 2 accepted keys = 5.
            Assert.Equal(5, ActiveConsole.lvwLicense.Items.Count);
        }

        [Fact]
        public void StoppedServiceShowsTheConnectionErrors()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                Open();
                // The service is stopped before the Users fetch, so that fetch fails.
                Service.Dispose();
                Select(cUSERS);
                Assert.Empty(ActiveConsole.lvwAccount.Items);
                Assert.Equal(new[] { Main.clsCombase.SYSERRC04 }, dialogs.Messages);
            }
            // Registration after the stop reports its own connection error, which differs from the
            // list error.
            Assert.Equal(new[] { Main.clsCombase.SYSERRL05 }, Register("5D000004-NEW", ""));
        }

        [Fact]
        public void ResultJudgmentAcceptsOnlySuccessAndNamesEachFailure()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                Open();
                LAComBase texts = Main.clsCombase;
                XmlDocument answer = new XmlDocument();
                answer.LoadXml("<dss_service><data><lid><license>OTHER</license></lid></data></dss_service>");
                string[] codes = { "0000", "1202", "1203", "1204", "1211", "1220", "1221", "9999", "" };
                // Every code is judged against the same answer document; only "0000" gives true.
                bool[] results = codes.Select(c => (bool)Ui.Call(ActiveConsole, "ResultJudgment", c, answer)).ToArray();

                Assert.Equal(new[] { true, false, false, false, false, false, false, false, false }, results);
                // Each listed failure code shows its text followed by a "( code : N )" line, and
                // 1211 also gets the Transcription module name in front. Both 9999 and the empty
                // code fall to SYSERRC06 with no code line. "0000" shows nothing, so there are
                // eight messages for eight failures.
                Assert.Equal(new[] {
                    texts.SYSERRC01 + "\r\n( code : 1202 )",
                    texts.SYSERRL06 + "\r\n( code : 1203 )",
                    texts.SYSERRL07 + "\r\n( code : 1204 )",
                    texts.ModuleNameTranscription + "\r\n" + texts.SYSERRL03 + "\r\n( code : 1211 )",
                    texts.SYSERRA01 + "\r\n( code : 1220 )",
                    texts.SYSERRA02 + "\r\n( code : 1221 )",
                    texts.SYSERRC06,
                    texts.SYSERRC06,
                }, dialogs.Messages);
            }
        }

        /// <summary>
        /// Loads the XML, selects the nodes at the path and passes them to the named private
        /// method, which returns a count of entries or -1.
        /// </summary>
        private int Search(string method, string xml, string path)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(xml);
            return (int)Ui.Call(ActiveConsole, method, document.SelectNodes(path));
        }

        [Fact]
        public void SearchRejectsAMalformedListWhole()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                Open();
                const string cGOOD_LID = "<lid><license>1D2A0005</license><t>20260104T091500</t></lid>";
                // Two well-formed entries give 2.
                Assert.Equal(2, Search("SearchLicenseData", "<d>" + cGOOD_LID + cGOOD_LID + "</d>", "/d/lid"));
                // One entry without its time turns the whole answer into -1, not a count of the
                // good entries.
                Assert.Equal(-1, Search("SearchLicenseData", "<d>" + cGOOD_LID + "<lid><license>1D2A0005</license></lid></d>", "/d/lid"));
                // A key that is too short and a time without its time part are each refused in the
                // same way.
                Assert.Equal(-1, Search("SearchLicenseData", "<d>" + cGOOD_LID + "<lid><license>1D2A</license><t>20260104T091500</t></lid></d>", "/d/lid"));
                Assert.Equal(-1, Search("SearchLicenseData", "<d>" + cGOOD_LID + "<lid><license>1D2A0005</license><t>20260104</t></lid></d>", "/d/lid"));

                // An account entry needs name, PC, IP, port, module, status and time.
                const string cGOOD_ACC = "<acc><n>a</n><pc>p</pc><ip>i</ip><port>0</port><m>Dictation</m><s>01</s><t>20261201T090102</t></acc>";
                Assert.Equal(1, Search("SearchAccountData", "<d>" + cGOOD_ACC + "</d>", "/d/acc"));
                // Missing or shortened times again reject the whole list.
                Assert.Equal(-1, Search("SearchAccountData", "<d>" + cGOOD_ACC + "<acc><n>a</n><pc>p</pc><ip>i</ip><port>0</port><m>Dictation</m><s>01</s></acc></d>", "/d/acc"));
                Assert.Equal(-1, Search("SearchAccountData", "<d>" + cGOOD_ACC + "<acc><n>a</n><pc>p</pc><ip>i</ip><port>0</port><m>Dictation</m><s>01</s><t>2026</t></acc></d>", "/d/acc"));
                Assert.Empty(dialogs.Messages);
            }
        }

        [Fact]
        public void FiltersLeaveOutAccountsOfUnknownStatus()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                Open();
                Select(cUSERS);
                // The two Disconnected accounts carry status 10 in the answer; rewriting it to 00
                // gives them a status that the filters do not know.
                string answer = Service.Send("get_all_accounts").Trim().Replace("<status>10</status>", "<status>00</status>");
                // The edited text is put into the console's receive buffer, so the view filters
                // run on it without a new fetch.
                Ui.Set(ActiveConsole, "_stbReceiveData", new StringBuilder(answer));
                Ui.Click(Main, "ViewOnlineUsers");
                Assert.Equal(new[] { "sato", "takahashi", "ito" }, Names());
                Ui.Click(Main, "ViewOfflineUsers");
                // The Offline filter now matches nothing, because 00 counts as neither online nor
                // offline.
                Assert.Empty(Names());
                Ui.Click(Main, "ViewAllUsers");
                // View All still shows all five, with the two rewritten accounts labelled Unknown.
                Assert.Equal(new[] { "Connected", "Unknown", "Connected", "Unknown", "Connected" },
                    ActiveConsole.lvwAccount.Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text));
                Assert.Empty(dialogs.Messages);
            }
        }
    }
}

/*
 * UI tests of CKSync2's start and menus: window title and mode, saving and rereading settings, the
 * info dialog, the manual link, saving and loading the auto-sync configuration, the command-line
 * auto-sync and deleting all Outlook appointments. Each test starts from Ui.Reset in the
 * constructor and drives the main window through Ui.Click and Ui.Run, using Ui.WaitUntil for
 * results that appear later. SaveSettings and SaveAutoSyncConfiguration store the settings that
 * AutoSync relies on when it starts CKSync2.exe as a separate process under mono.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Xunit;

namespace CKSync2.Tests
{
    public class StartTests
    {
        public StartTests()
        {
            Ui.Reset();
        }

        /// <summary>
        /// Opens the settings dialog, empties the proxy address, picks calendar number kalender and
        /// saves. The first wait makes sure the dialog is open before its fields are set; the last
        /// makes sure it has closed before the caller goes on.
        /// </summary>
        private static void SaveSettings(int kalender)
        {
            Ui.Click("einstellungenToolStripMenuItem");
            Ui.WaitUntil(() => Ui.Run(() => Ui.Einstellungen.Visible));
            Ui.Run(() =>
            {
                Ui.Einstellungen.tbProxyURL.Text = "";
                Ui.Einstellungen.cbKalender.SelectedIndex = kalender;
                Ui.Einstellungen.btnSpeichern.PerformClick();
            });
            Ui.WaitUntil(() => !Ui.Run(() => Ui.Einstellungen.Visible));
        }

        private static Process AutoSync(string arguments)
        {
            // Each run gets a new GUID-named folder under Ui.Folder as its working directory, so
            // files written there, such as CKSync2DebugLog.txt, come from that run only.
            string folder = Directory.CreateDirectory(Path.Combine(Ui.Folder, Guid.NewGuid().ToString("N"))).FullName;
            // The program path is quoted so that a base directory containing spaces stays one
            // argument; standard output is redirected so the caller can read the console log.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CKSync2.exe") + "\" " + arguments)
            {
                WorkingDirectory = folder,
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            Process process = Process.Start(start)!;
            // A run that has not ended after 60000 ms, one minute, fails the test instead of
            // letting it hang.
            Assert.True(process.WaitForExit(60000), "Auto-Sync endet nicht");
            return process;
        }

        private static void SaveAutoSyncConfiguration()
        {
            // Calendar 0, cbCKtoOL and keeping conflicts undone make a configuration that the save
            // accepts, and the log line confirming the save is awaited before the registry is
            // flushed.
            SaveSettings(0);
            Ui.Click("cbCKtoOL");
            Ui.Run(() => Ui.Get<RadioButton>("rbKeepConflictsUndone").Checked = true);
            Ui.Click("konfigurationSpeichernToolStripMenuItem");
            Ui.WaitUntil(() => Ui.Log.Contains("Auto-Sync-Konfiguration gespeichert"));
            // Mono schreibt die Registry erst nach einigen Sekunden auf die Platte, der Auto-Sync startet sofort
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\CKSync2")!)
            using (Microsoft.Win32.RegistryKey config = key.OpenSubKey("AutoSyncConfig")!)
            {
                key.Flush();
                config.Flush();
            }
        }

        [Fact]
        public void MainWindowShowsVersionAndModeAndTheDeleteAllButtonOnlyInLocalModes()
        {
            // The title holds the version and the mode LOKAL, and the same text also appears in
            // CKSync2Log.txt.
            Assert.Equal("CKSync2 V. " + CKInit.CK_SYNC2_VERSION + " (LOKAL)", Ui.Run(() => Ui.Main.Text));
            Assert.True(Ui.Run(() => Ui.Get<Button>("btnDeleteAllOutlookEvents").Visible));
            Assert.Contains("CKSync2 V. " + CKInit.CK_SYNC2_VERSION + " (LOKAL)", File.ReadAllText("CKSync2Log.txt"));
            // MODE is static, so a second form is created after switching to ONLINE; finally puts
            // LOKAL back for the other tests. Controls.Find with false searches only the form's
            // direct children.
            CKInit.MODE = "ONLINE";
            try
            {
                Assert.False(Ui.Run(() => { using (MainForm online = new MainForm()) { online.Show(); return online.Controls.Find("btnDeleteAllOutlookEvents", false)[0].Visible; } }));
            }
            finally
            {
                CKInit.MODE = "LOKAL";
            }
        }

        [Fact]
        public void SettingsAreReadBackAtTheNextStartAndTheChosenCalendarIsTheOneSynced()
        {
            Ui.Click("einstellungenToolStripMenuItem");
            Ui.WaitUntil(() => Ui.Run(() => Ui.Einstellungen.Visible));
            Ui.Run(() =>
            {
                Ui.Einstellungen.tbProxyURL.Text = "http://proxy.gemeinde.test";
                Ui.Einstellungen.tbProxyPort.Text = "3128";
                Ui.Einstellungen.tbProxyNutzername.Text = "pn";
                Ui.Einstellungen.tbProxyPasswort.Text = "pp";
                Ui.Einstellungen.cbKalender.SelectedIndex = 1;
                Ui.Einstellungen.btnSpeichern.PerformClick();
            });
            Ui.WaitUntil(() => !Ui.Run(() => Ui.Einstellungen.Visible));
            // A new EinstellungenForm reads the stored settings as it would at the next start; the
            // user name and password "demo" were not entered here, so they also come from what is
            // stored.
            string[] readBack = Ui.Run(() =>
            {
                using (EinstellungenForm nextStart = new EinstellungenForm())
                {
                    return new[] { nextStart.tbNutzername.Text, nextStart.tbPasswort.Text, nextStart.tbProxyURL.Text, nextStart.tbProxyPort.Text,
                        nextStart.tbProxyNutzername.Text, nextStart.tbProxyPasswort.Text, nextStart.cbKalender.Text };
                }
            });
            // Index 1 of cbKalender shows as Gemeindekalender, the calendar that the sync below
            // must fill.
            Assert.Equal(new[] { "demo", "demo", "http://proxy.gemeinde.test", "3128", "pn", "pp", "Gemeindekalender" }, readBack);

            // The proxy address is emptied on the open dialog before syncing, because the .test
            // host set above cannot be reached.
            Ui.Run(() => Ui.Einstellungen.tbProxyURL.Text = "");
            Ui.Click("cbCKtoOL");
            Ui.Run(() => Ui.Get<RadioButton>("rbKonflikteManuellBestaetigen").Checked = true);
            Ui.Sync("OK");
            // The synced appointments land in the folder 00000000GEMEINDE of the chosen calendar,
            // and the default calendar stays empty.
            Assert.Equal(new[] { "Gottesdienst", "Jugendfreizeit" },
                Ui.Run(() => Program.myMapiNamespace.GetFolderFromID("00000000GEMEINDE").Items.Cast<AppointmentItem>().Select(item => item.Subject).OrderBy(s => s).ToArray()));
            Assert.Empty(Ui.Run(() => Program.myMapiNamespace.GetDefaultFolder(OlDefaultFolders.olFolderCalendar).Items.Cast<AppointmentItem>().ToList()));
        }

        [Fact]
        public void InfoShowsTheProgramAndItsVersion()
        {
            Ui.Click("infoToolStripMenuItem");
            Ui.WaitUntil(() => Ui.Run(() => Program.myInfoForm.Visible));
            Assert.Equal("Version " + CKInit.CK_SYNC2_VERSION, Ui.Run(() => Program.myInfoForm.lblVersion.Text));
            Ui.Run(() => Program.myInfoForm.btnOK.PerformClick());
            Ui.WaitUntil(() => !Ui.Run(() => Program.myInfoForm.Visible));
        }

        [Fact]
        public void ManualOpensInTheSystemsBrowser()
        {
            // der Browser des Systems ist hier ein Skript, das sich die Adresse merkt
            string opened = Path.Combine(Ui.Folder, "opened.txt");
            string browser = Path.Combine(Ui.Folder, "browser");
            // The script writes its first argument to opened.txt; chmod makes it executable, and
            // BROWSER points the program at it.
            File.WriteAllText(browser, "#!/bin/sh\necho \"$1\" > '" + opened + "'\n");
            Process.Start("chmod", "+x " + browser)!.WaitForExit();
            Environment.SetEnvironmentVariable("BROWSER", browser);
            Ui.Click("wichtigeNutzungsFunktionshinweiseToolStripMenuItem");
            // The script may run after the click returns, so the test waits until opened.txt
            // exists and has content before comparing it with the manual URL.
            Ui.WaitUntil(() => File.Exists(opened) && File.ReadAllText(opened).Length > 0);
            Assert.Equal(CKInit.CK_SYNC_MANUAL_URL, File.ReadAllText(opened).Trim());
        }

        [Fact]
        public void AutoSyncConfigurationIsRefusedWhenIncompleteAndLoadedBackWhenSaved()
        {
            // In the fresh state left by the constructor, the save is refused with a dialog, which
            // is answered with OK.
            Ui.Click("konfigurationSpeichernToolStripMenuItem");
            Assert.Equal(new[] { "Speicherung für AutoSync so nicht möglich!" }, Ui.Person("OK"));

            Ui.Click("cbCKtoOL");
            Ui.Click("cbOLtoCK");
            Ui.Run(() =>
            {
                Ui.Get<CheckBox>("cbCyclicEventsToo").Checked = true;
                Ui.Get<DateTimePicker>("dtpUntil").Checked = true;
                Ui.Get<DateTimePicker>("dtpUntil").Value = new DateTime(2027, 6, 30);
                Ui.Get<RadioButton>("rbKeepConflictsUndone").Checked = true;
                // Deselecting the first readable group leaves two selected, which is the count
                // checked after loading.
                Ui.Get<ListBox>("lbCKReadableGroups").SetSelected(0, false);
                Ui.Get<CheckBox>("cbOLtoCKUseWriteSettingsForAll").Checked = true;
                Ui.Get<ListBox>("lbWriteableGroupsWriteOLtoCK").SelectedIndex = 1;
                Ui.Get<RadioButton>("rbFixOLtoCK").Checked = true;
                Ui.Get<RadioButton>("rbDisplayPublicOLtoCK").Checked = true;
            });
            Ui.Click("konfigurationSpeichernToolStripMenuItem");
            Ui.WaitUntil(() => Ui.Log.Contains("Auto-Sync-Konfiguration gespeichert"));

            // Reset clears the form before loading, so the checks below can only pass if the
            // values come from the saved configuration.
            Ui.Reset();
            Ui.Click("konfigurationLadenToolStripMenuItem");
            Ui.WaitUntil(() => Ui.Log.Contains("Auto-Sync-Konfiguration geladen"));
            Ui.Run(() =>
            {
                Assert.True(Ui.Get<CheckBox>("cbCKtoOL").Checked && Ui.Get<CheckBox>("cbOLtoCK").Checked && Ui.Get<CheckBox>("cbCyclicEventsToo").Checked);
                Assert.Equal(new DateTime(2027, 6, 30), Ui.Get<DateTimePicker>("dtpUntil").Value.Date);
                Assert.True(Ui.Get<RadioButton>("rbKeepConflictsUndone").Checked);
                Assert.Equal(2, Ui.Get<ListBox>("lbCKReadableGroups").SelectedItems.Count);
                // After loading, every entry of lbOLCategories is selected.
                Assert.Equal(Ui.Get<ListBox>("lbOLCategories").Items.Count, Ui.Get<ListBox>("lbOLCategories").SelectedItems.Count);
                Assert.Equal(new[] { 1 }, Ui.Get<ListBox>("lbWriteableGroupsWriteOLtoCK").SelectedIndices.Cast<int>());
                Assert.True(Ui.Get<CheckBox>("cbOLtoCKUseWriteSettingsForAll").Checked && Ui.Get<RadioButton>("rbFixOLtoCK").Checked && Ui.Get<RadioButton>("rbDisplayPublicOLtoCK").Checked);
            });
        }

        [Fact]
        public void AutoSyncFromTheCommandLineSyncsWithTheSavedSettingsLogsToTheConsoleAndEnds()
        {
            SaveAutoSyncConfiguration();
            Process process = AutoSync("-autosync");
            // ReadToEnd after the exit still returns everything the process wrote to standard
            // output.
            string console = process.StandardOutput.ReadToEnd();
            Assert.Contains("Start Auto-Sync", console);
            Assert.Contains("Ende Auto-Sync", console);
            Assert.Contains("\"Subject\": \"Gottesdienst\"", File.ReadAllText(Ui.OutlookStore));
            // The prefix is what the stub's Save puts in front of each new GlobalAppointmentID, so
            // gateway event 1 now holds the ID of the Outlook appointment created for it.
            Assert.StartsWith("040000008200E00074C5B7101A82E008", (string?)Ui.Event("1")["outlook_id"]);
        }

        [Fact]
        public void DebugSwitchLogsEachRequestAndAnswerWithThePasswordMasked()
        {
            SaveAutoSyncConfiguration();
            Process process = AutoSync("-autosync -debug");
            // With -debug the run writes its debug log into its own working directory.
            string debugLog = File.ReadAllText(Path.Combine(process.StartInfo.WorkingDirectory, "CKSync2DebugLog.txt"));
            // The request line shows the user name but *** in place of the Usercode, and the
            // assertion below makes sure the real password never appears as Usercode.
            Assert.Contains("REQUEST: CKSync2Version=" + CKInit.CK_SYNC2_VERSION + "&Username=demo&Usercode=***&Command=CheckLogin", debugLog);
            Assert.Contains("RESPONSE-JSON: {\"1\":\"Gottesdienste\"", debugLog);
            Assert.DoesNotContain("Usercode=demo", debugLog);
        }

        [Fact]
        public void DeleteAllDeletesEveryAppointmentOfTheChosenCalendarAfterTwoYes()
        {
            Ui.Click("cbCKtoOL");
            Ui.Run(() => Ui.Get<RadioButton>("rbKonflikteManuellBestaetigen").Checked = true);
            Ui.Sync("OK");
            Assert.Equal(2, Ui.Calendar.Count);
            Ui.Click("btnDeleteAllOutlookEvents");
            // Deleting asks twice; answering the second dialog with No leaves both appointments in
            // place.
            Assert.Equal(new[] { "ACHTUNG", "ACHTUNG" }, Ui.Person("Yes", "No"));
            Assert.Equal(2, Ui.Calendar.Count);
            Ui.Click("btnDeleteAllOutlookEvents");
            Ui.Person("Yes", "Yes");
            // Fertig! in the log marks the end of the deletion, after which the calendar must be
            // empty.
            Ui.WaitUntil(() => Ui.Log.Contains("Fertig!"));
            Assert.Empty(Ui.Calendar);
        }
    }
}

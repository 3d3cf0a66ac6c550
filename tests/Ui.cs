/*
 * Runs the program once for all tests and drives it from the test thread. The static constructor
 * writes a calendar folder tree to a temporary JSON file, sets OUTLOOK_STORE to that file, starts
 * Program.Main on a background STA thread and waits until the main window has a handle. Reset
 * restarts a GatewayServer on a fresh copy of sample-data.json and returns the settings and check
 * boxes to a known state. All control access is marshalled through Run, while Click, Person, Sync
 * and Finish poll with WaitUntil. Events, Event and EditEvent read and rewrite the gateway's data
 * file directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CKSync2.Tests
{
    // Das Programm läuft einmal für alle Tests, gestartet über Program.Main auf seinem eigenen
    // UI-Thread, mit dem Outlook-Stand-in in einem eigenen Ordner und dem Gateway-Stand-in auf dem
    // Port aus der App.config. Die Tests bedienen es wie ein Mensch: über Invoke auf dem UI-Thread.
    internal static class Ui
    {
        /// <summary>
        /// Static field initializers run in textual order before the static constructor body, so
        /// this folder exists before outlook.json is written into it; the "N" Guid format makes a
        /// fresh 32-digit folder name per test run.
        /// </summary>
        public static readonly string Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "CKSync2.Tests." + Guid.NewGuid().ToString("N"))).FullName;
        public static readonly string DataFile = Path.Combine(Folder, "gateway.json");
        public static readonly string OutlookStore = Path.Combine(Folder, "outlook.json");
        /// <summary>
        /// The port comes from the configured gateway URL, so tests and program talk to the same
        /// address; an empty setting makes the Uri constructor throw and the type initializer fail.
        /// </summary>
        public static readonly int GatewayPort = new Uri(CKInit.CK_SYNC_GATEWAY_URL).Port;
        /// <summary>
        /// Null until the first Reset, which stops the previous server before starting the next one
        /// on the same port.
        /// </summary>
        private static Gateway.GatewayServer? gateway;

        public static MainForm Main => Program.myMainForm;
        public static EinstellungenForm Einstellungen => Program.myEinstellungenForm;

        static Ui()
        {
            // wie von Hand angelegt: der Standardkalender mit einem Unterordner
            File.WriteAllText(OutlookStore, "{\"Folders\":[{\"Name\":\"Kalender\",\"EntryID\":\"00000000KALENDER\",\"DefaultFolder\":\"olFolderCalendar\","
                + "\"Folders\":[{\"Name\":\"Gemeindekalender\",\"EntryID\":\"00000000GEMEINDE\"}]},"
                + "{\"Name\":\"Gelöschte Elemente\",\"EntryID\":\"00000000PAPIERKORB\",\"DefaultFolder\":\"olFolderDeletedItems\"}]}");
            // Set before the UI thread starts, so the environment is already in place when
            // Program.Main creates the Outlook application.
            Environment.SetEnvironmentVariable("OUTLOOK_STORE", OutlookStore);
            // No arguments, so Main skips the -autosync path and waits for input; IsBackground
            // lets the test process end while Application.Run is still looping.
            Thread uiThread = new Thread(() => Program.Main(new string[0])) { IsBackground = true };
            // [STAThread] only takes effect on the process entry point, so a thread that runs Main
            // must be put into STA explicitly before Start, as Windows Forms and COM need.
            uiThread.SetApartmentState(ApartmentState.STA);
            uiThread.Start();
            // Invoke requires a window handle, so every later Run call depends on this wait.
            WaitUntil(() => Program.myMainForm != null && Program.myMainForm.IsHandleCreated);
        }

        // Frischer Stand: Gateway mit den Beispieldaten, leerer Outlook-Kalender, Login und
        // Kalender eingetragen, keine Richtung gewählt
        public static void Reset()
        {
            gateway?.Stop();
            // Overwriting with the sample data discards any edits the previous test made to the
            // gateway's data.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-data.json"), DataFile, true);
            gateway = new Gateway.GatewayServer(GatewayPort, DataFile);
            gateway.Start();
            Run(() =>
            {
                foreach (Microsoft.Office.Interop.Outlook.AppointmentItem item in Program.myMapiNamespace.GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderCalendar).Items)
                {
                    item.Delete();
                }
                Einstellungen.tbNutzername.Text = "demo";
                Einstellungen.tbPasswort.Text = "demo";
                Einstellungen.tbProxyURL.Text = "";
                Einstellungen.cbKalender.SelectedIndex = 0;
                Get<CheckBox>("cbCKtoOL").Checked = false;
                Get<CheckBox>("cbOLtoCK").Checked = false;
                Get<CheckBox>("cbCyclicEventsToo").Checked = false;
                Get<CheckBox>("cbDeletionsToo").Checked = false;
                Get<CheckBox>("cbOLtoCKUseWriteSettingsForAll").Checked = false;
                Get<RadioButton>("rbAlleEinzelnBestaetigen").Checked = true;
                Get<DateTimePicker>("dtpFrom").Value = DateTime.Today;
            });
        }

        public static void Run(Action action)
        {
            // Invoke blocks until the action has run on the UI thread, and an exception thrown
            // there surfaces on the test thread.
            Main.Invoke(action);
        }

        public static T Run<T>(Func<T> func)
        {
            return (T)Main.Invoke(func);
        }

        // wie ein Klick: das Fenster ist danach wieder frei, Dialoge bleiben offen
        public static void Click(string name)
        {
            object control = typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(Main)!;
            // A ToolStripMenuItem is not a Control, so it yields null and counts as enabled
            // through the ?? true fallback.
            Assert.True(Run(() => (control as Control)?.Enabled ?? true), name + " ist gesperrt");
            ManualResetEventSlim clicked = new ManualResetEventSlim();
            // BeginInvoke instead of Invoke keeps the test thread free when the click opens a
            // modal dialog; the event is set before the handler runs, so Wait only confirms that
            // the click has started.
            Main.BeginInvoke(new Action(() =>
            {
                clicked.Set();
                if (control is ToolStripMenuItem menuItem)
                {
                    menuItem.PerformClick();
                }
                else
                {
                    // OnClick is protected, so reflection raises the Click event directly without
                    // a visible or focused control.
                    typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(control, new object[] { EventArgs.Empty });
                }
            }));
            clicked.Wait();
        }

        // Ein Steuerelement des Hauptfensters; nur auf dem UI-Thread benutzen
        public static T Get<T>(string name)
        {
            // A missing field name ends in a NullReferenceException at the null-forgiving
            // operator.
            return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(Main)!;
        }

        public static string Log => Run(() => Get<TextBox>("textBoxLog").Text);

        // Die Schritte eines Menschen nacheinander: der Text eines Knopfes beantwortet die offene
        // Meldung, der Name eines Knopfes im Hauptfenster (btn...) entscheidet den wartenden Termin.
        // Gibt die Überschriften der beantworteten Meldungen zurück.
        public static List<string> Person(params string[] steps)
        {
            List<string> captions = new List<string>();
            foreach (string step in steps)
            {
                Form? answered = null;
                WaitUntil(() => Run(() =>
                {
                    // The open message is found by the type name MessageBoxForm; a box whose
                    // buttons do not match the step keeps the poll waiting instead of falling
                    // through to the main-window branch.
                    Form? box = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType().Name == "MessageBoxForm");
                    if (box != null)
                    {
                        Button? button = box.Controls.OfType<Button>().FirstOrDefault(b => b.Text == step);
                        if (button == null) return false;
                        // The caption is recorded before the click, while the box is still open.
                        captions.Add(box.Text);
                        button.PerformClick();
                        answered = box;
                        return true;
                    }
                    // A main-window button is pressed only while nextProcessCommand holds
                    // WAITING_FOR_BUTTON_COMMAND; otherwise the step is retried on the next poll.
                    if (step.StartsWith("btn") && (string)typeof(MainForm).GetField("nextProcessCommand", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(Main)! == "WAITING_FOR_BUTTON_COMMAND")
                    {
                        Get<Button>(step).PerformClick();
                        return true;
                    }
                    return false;
                }), "Schritt '" + step + "' nach " + string.Join(", ", captions) + "\n" + Log);
                // erst weiter, wenn die Meldung wirklich zu ist und ihr Aufrufer weiterläuft
                WaitUntil(() => answered == null || !Run(() => Application.OpenForms.Cast<Form>().Contains(answered)));
            }
            return captions;
        }

        // Start drücken, die Schritte tun und warten, bis das Fenster wieder frei ist
        public static List<string> Sync(params string[] steps)
        {
            Click("btnStart");
            return Finish(steps);
        }

        public static List<string> Finish(params string[] steps)
        {
            List<string> captions = Person(steps);
            // The cbCKtoOL check box being enabled again serves as the signal that the
            // synchronisation has ended.
            WaitUntil(() => Run(() => Get<CheckBox>("cbCKtoOL").Enabled), "Ende der Synchronisation");
            return captions;
        }

        public static void WaitUntil(Func<bool> condition, string what = "")
        {
            // Conditions are polled every 100 ms for up to 20 seconds; the failure message lists
            // every open form with its caption to show where the run is stuck.
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "Zeit abgelaufen: " + what + "\n" + string.Join(", ", Application.OpenForms.Cast<Form>().Select(form => form.GetType().Name + " " + form.Text)));
                Thread.Sleep(100);
            }
        }

        // Die Termine des Gateway-Stand-ins, wie CKalender sie hält
        public static JsonArray Events => JsonNode.Parse(File.ReadAllText(DataFile))!["events"]!.AsArray();

        /// <summary>
        /// Single throws when no event or more than one event carries the id.
        /// </summary>
        public static JsonObject Event(string id) => Events.Select(node => node!.AsObject()).Single(ev => (string?)ev["id"] == id);

        // Änderung in CKalender selbst, wie über dessen Oberfläche
        public static void EditEvent(string id, Action<JsonObject> edit)
        {
            // The whole file is parsed, one event is edited in place, and the complete data is
            // written back in compact form.
            JsonObject data = JsonNode.Parse(File.ReadAllText(DataFile))!.AsObject();
            edit(data["events"]!.AsArray().Select(node => node!.AsObject()).Single(ev => (string?)ev["id"] == id));
            File.WriteAllText(DataFile, data.ToJsonString());
        }

        /// <summary>
        /// Cast throws if the selected folder holds anything other than appointment items.
        /// </summary>
        public static List<Microsoft.Office.Interop.Outlook.AppointmentItem> Calendar => Run(() =>
            Program.myCurrentSelectedOutlookCalendarFolder!.Items.Cast<Microsoft.Office.Interop.Outlook.AppointmentItem>().ToList());
    }
}

/*
 * Exercises the calendar sync window end to end against an Outlook calendar and a CKalender data
 * file. Each test resets the UI, sets up appointments, records and settings, and ticks the sync
 * directions. It then runs a sync with a scripted list of dialog answers and checks the returned
 * titles, the log, the Outlook items and the JSON records. Timing matters: record edits are
 * stamped to the second, so tests that edit after a sync sleep past one second first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Xunit;

namespace CKSync2.Tests
{
    public class SyncTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this constructor resets the UI before
        /// each test and no settings carry over between tests.
        /// </summary>
        public SyncTests()
        {
            Ui.Reset();
        }

        /// <summary>
        /// Ticks a direction box and blocks until it really shows as checked. The checkbox name and
        /// the current log are passed along to WaitUntil, so a box that never gets checked can be
        /// traced to the log.
        /// </summary>
        private static void Tick(string checkBox)
        {
            // Click alone is not enough here, because the box can stay unchecked when a start
            // condition fails; the next line waits for the checked state.
            Ui.Click(checkBox);
            Ui.WaitUntil(() => Ui.Run(() => Ui.Get<CheckBox>(checkBox).Checked), checkBox + "\n" + Ui.Log);
        }

        /// <summary>
        /// Creates and saves an appointment in the calendar folder chosen in the settings, lasting
        /// the given number of minutes. For example, 90 minutes from 18:00 gives an end of 19:30. A
        /// null category string leaves the item without a category.
        /// </summary>
        private static AppointmentItem Appointment(string subject, DateTime start, int minutes, string? categories)
        {
            return Ui.Run(() =>
            {
                AppointmentItem item = Program.myCurrentSelectedOutlookCalendarFolder!.Items.Add(OlItemType.olAppointmentItem);
                item.Subject = subject;
                item.Start = start;
                item.End = start.AddMinutes(minutes);
                item.Categories = categories;
                item.Save();
                return item;
            });
        }

        // Detail-Einstellungen OL -> CK für alle Termine: eine Gruppe, Status fix, die Anzeige
        private static void WriteSettingsForAll(int groupIndex, string display)
        {
            Ui.Run(() =>
            {
                Ui.Get<CheckBox>("cbOLtoCKUseWriteSettingsForAll").Checked = true;
                Ui.Get<ListBox>("lbWriteableGroupsWriteOLtoCK").SelectedIndex = groupIndex;
                Ui.Get<RadioButton>("rbFixOLtoCK").Checked = true;
                Ui.Get<RadioButton>(display).Checked = true;
            });
        }

        /// <summary>
        /// Adds an Outlook category only if none with that name exists, so tests can call it for
        /// names the sync may already have created.
        /// </summary>
        private static void AddCategory(string name)
        {
            if (!Program.myMapiNamespace.Categories.Cast<Category>().Any(category => category.Name == name))
            {
                Program.myMapiNamespace.Categories.Add(name, Type.Missing, Type.Missing);
            }
        }

        /// <summary>
        /// Single throws when no item or more than one item carries the subject, so each lookup
        /// also asserts that the subject is unique in the calendar.
        /// </summary>
        private static AppointmentItem Item(string subject) => Ui.Calendar.Single(item => item.Subject == subject);

        [Fact]
        public void CKtoOLChecksEachStartConditionWithItsMessageThenSelectsAllReadableGroups()
        {
            // Each start condition is broken in turn and then repaired, so every click fails on
            // exactly one cause and shows one message: an empty user name, then an empty password,
            // then no calendar, then a wrong password.
            Ui.Run(() => Ui.Einstellungen.tbNutzername.Text = "");
            Ui.Click("cbCKtoOL");
            // The answers passed to Person are clicked in order, and the result is compared
            // against the titles of the dialogs met on the way.
            Assert.Equal(new[] { "Achtung - CKalender-seitiger Nutzername fehlt" }, Ui.Person("OK"));
            Ui.Run(() => { Ui.Einstellungen.tbNutzername.Text = "demo"; Ui.Einstellungen.tbPasswort.Text = ""; });
            Ui.Click("cbCKtoOL");
            Assert.Equal(new[] { "Achtung - CKalender-seitiges Passwort fehlt" }, Ui.Person("OK"));
            Ui.Run(() => { Ui.Einstellungen.tbPasswort.Text = "falsch"; Ui.Einstellungen.cbKalender.SelectedIndex = -1; });
            Ui.Click("cbCKtoOL");
            Assert.Equal(new[] { "Achtung - Outlook-seitig kein Kalender ausgewählt" }, Ui.Person("OK"));
            Ui.Run(() => Ui.Einstellungen.cbKalender.SelectedIndex = 0);
            Ui.Click("cbCKtoOL");
            Assert.Equal(new[] { "ACHTUNG" }, Ui.Person("OK"));
            // A failed start leaves the direction box unchecked. That is why the clicks above use
            // Click and not Tick.
            Assert.False(Ui.Run(() => Ui.Get<CheckBox>("cbCKtoOL").Checked));

            // ein Passwort mit Zeichen, die in einem Formular-Body etwas bedeuten
            File.WriteAllText(Ui.DataFile, File.ReadAllText(Ui.DataFile).Replace("\"password\": \"demo\"", "\"password\": \"de&mo+1%\""));
            Ui.Run(() => Ui.Einstellungen.tbPasswort.Text = "de&mo+1%");
            Tick("cbCKtoOL");
            // On success every readable group is preselected. These are the three group titles,
            // sorted for a stable compare.
            Assert.Equal(new[] { "Gottesdienste", "Jugend", "Vorstand" },
                Ui.Run(() => Ui.Get<ListBox>("lbCKReadableGroups").SelectedItems.Cast<KeyValuePair<string, string>>().Select(group => group.Value).OrderBy(title => title).ToArray()));
        }

        [Fact]
        public void OLtoCKLoadsTheOutlookCategoriesAndTheWriteableGroups()
        {
            Ui.Run(() => AddCategory("Privat"));
            Tick("cbOLtoCK");
            // The category list also offers an entry for items without a category, and it is
            // selected along with real categories such as Privat.
            Assert.Contains("- OHNE KATEGORIE -", Ui.Run(() => Ui.Get<ListBox>("lbOLCategories").SelectedItems.Cast<KeyValuePair<string, string>>().Select(c => c.Value).ToList()));
            Assert.Contains("Privat", Ui.Run(() => Ui.Get<ListBox>("lbOLCategories").SelectedItems.Cast<KeyValuePair<string, string>>().Select(c => c.Value).ToList()));
            // Only two groups are writeable, so the OL -> CK write list holds fewer groups than
            // the readable list above.
            Assert.Equal(new[] { "Gottesdienste", "Jugend" },
                Ui.Run(() => Ui.Get<ListBox>("lbWriteableGroupsWriteOLtoCK").Items.Cast<KeyValuePair<string, string>>().Select(group => group.Value).OrderBy(title => title).ToArray()));
            Assert.True(Ui.Run(() => Ui.Get<GroupBox>("gbEinstellungenOLtoCK").Enabled));
        }

        [Fact]
        public void ModesAndOverwriteDirectionDecideWhetherStartIsEnabled()
        {
            // Read afresh on every call, so each assert sees the state after the last change.
            Func<bool> startEnabled = () => Ui.Run(() => Ui.Get<Button>("btnStart").Enabled);
            Assert.False(startEnabled());
            Tick("cbCKtoOL");
            Assert.True(startEnabled());
            Ui.Run(() => Ui.Get<RadioButton>("rbOverwriteConflictsInDirection").Checked = true);
            // Choosing the overwrite mode preselects index 0 in the direction combo.
            Assert.Equal(0, Ui.Run(() => Ui.Get<ComboBox>("ckOverwriteConflictsInDirection").SelectedIndex));
            Assert.True(startEnabled());
            // Outlook überschreibt CKalender geht nur mit der Richtung OL -> CK
            Ui.Run(() => Ui.Get<ComboBox>("ckOverwriteConflictsInDirection").SelectedIndex = 1);
            // With only CK -> OL ticked, index 1 is refused and the combo falls back to -1. That
            // leaves no direction chosen, so Start is disabled.
            Assert.Equal(-1, Ui.Run(() => Ui.Get<ComboBox>("ckOverwriteConflictsInDirection").SelectedIndex));
            Assert.False(startEnabled());
            Ui.Run(() => Ui.Get<RadioButton>("rbKeepConflictsUndone").Checked = true);
            Assert.True(startEnabled());
        }

        [Fact]
        public void CKtoOLWritesSingleAllDayAndSeriesRecordsIntoTheChosenCalendar()
        {
            // Series are included, and conflicts must be confirmed. The first run finds no
            // conflicts, so only the closing dialog appears.
            Ui.Run(() => { Ui.Get<CheckBox>("cbCyclicEventsToo").Checked = true; Ui.Get<RadioButton>("rbKonflikteManuellBestaetigen").Checked = true; });
            Tick("cbCKtoOL");
            Assert.Equal(new[] { "Fertig" }, Ui.Sync("OK"));
            Assert.Contains("10.01.2027, 10:00 Uhr - 10.01.2027, 11:30 Uhr: \"Gottesdienst\" [Einzel-Termin]", Ui.Log);
            Assert.Contains("15.01.2027 - 16.01.2027: \"Jugendfreizeit\" [Einzel-Termin]", Ui.Log);

            AppointmentItem single = Item("Gottesdienst");
            Assert.Equal(new DateTime(2027, 1, 10, 10, 0, 0), single.Start);
            Assert.Equal(new DateTime(2027, 1, 10, 11, 30, 0), single.End);
            Assert.Equal("Stadtkirche", single.Location);
            Assert.Equal("Gottesdienste", single.Categories);
            Assert.Equal(OlBusyStatus.olBusy, single.BusyStatus);
            Assert.StartsWith("Familiengottesdienst mit Taufe", single.Body);
            Assert.Contains("Musik: Posaunenchor [öffentlich]", single.Body);
            Assert.Equal("1", single.UserProperties["ckEventID"]!.Value);
            Assert.Equal("public", single.UserProperties["ckEventMapping"]!.Value);

            AppointmentItem allDay = Item("Jugendfreizeit");
            Assert.True(allDay.AllDayEvent);
            // The all-day record runs from 15.01 to 16.01 in the log, but Outlook stores an
            // exclusive end: the midnight after the last day, 17.01.
            Assert.Equal(new DateTime(2027, 1, 17), allDay.End);
            Assert.Equal(OlBusyStatus.olTentative, allDay.BusyStatus);

            AppointmentItem series = Item("Vorstandssitzung");
            RecurrencePattern pattern = series.GetRecurrencePattern();
            Assert.Equal(OlRecurrenceType.olRecursWeekly, pattern.RecurrenceType);
            Assert.Equal(new DateTime(2027, 3, 30), pattern.PatternEndDate);
            // The weekly series keeps its place on an occurrence that exists. The occurrence on
            // 26.01 is missing, so GetOccurrence throws there.
            Assert.Equal("Pfarrbüro", pattern.GetOccurrence(new DateTime(2027, 1, 19, 19, 0, 0)).Location);
            Assert.Throws<ArgumentException>(() => pattern.GetOccurrence(new DateTime(2027, 1, 26, 19, 0, 0)));

            Assert.Contains("Vorstand", Ui.Run(() => Program.myMapiNamespace.Categories.Cast<Category>().Select(c => c.Name).ToList()));
            // The gateway records get the item's GlobalAppointmentID back. Records 3 and 4 both
            // point to the one series item.
            Assert.Equal(single.GlobalAppointmentID, (string?)Ui.Event("1")["outlook_id"]);
            Assert.Equal(series.GlobalAppointmentID, (string?)Ui.Event("3")["outlook_id"]);
            Assert.Equal(series.GlobalAppointmentID, (string?)Ui.Event("4")["outlook_id"]);

            // eine Zyklusart, die Outlook nicht kennt, lässt die vorhandene Serie stehen
            Thread.Sleep(1100);
            Ui.EditEvent("3", ev => { ev["cycle"] = "hourly"; ev["updated_at"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); });
            // The cycle value leads to a warning before the closing dialog. The series keeps its
            // GlobalAppointmentID, so it was neither recreated nor replaced.
            Assert.Equal(new[] { "Achtung", "Fertig" }, Ui.Sync("OK", "OK"));
            Assert.Equal(series.GlobalAppointmentID, Item("Vorstandssitzung").GlobalAppointmentID);
        }

        [Fact]
        public void CKtoOLDeletesARecordDeletedAtTheGatewayAfterYesAndDoesNotRemakeAnItemDeletedInOutlook()
        {
            // Series are not included, so the first sync writes only Gottesdienst and
            // Jugendfreizeit.
            Ui.Run(() => Ui.Get<RadioButton>("rbKonflikteManuellBestaetigen").Checked = true);
            Tick("cbCKtoOL");
            Ui.Sync("OK");
            Thread.Sleep(1100); // Zeitstempel in Sekunden: die Löschung kommt nach dem Abgleich
            // Record 1 is deleted at the gateway while Jugendfreizeit is deleted in Outlook, so
            // both Outlook items are gone once deletions are synced.
            Ui.Run(() => { CKRequest.Send("DeleteCKEvent", "EventID=1"); Item("Jugendfreizeit").Delete(); Ui.Get<CheckBox>("cbDeletionsToo").Checked = true; });

            // The first answer writes the pending item, Yes confirms the deletion, and OK closes
            // the final dialog.
            Assert.Equal(new[] { "TERMINLÖSCHUNG?", "Fertig" }, Ui.Sync("btnCKtoOL", "Yes", "OK"));
            Assert.Empty(Ui.Calendar);
            Assert.Contains("-> Übergangen, da Outlook-seitig bereits explizit gelöscht!", Ui.Log);
        }

        [Fact]
        public void OLtoCKWritesAppointmentsAndSeriesWithTheirChangedAndDeletedOccurrences()
        {
            // Three days ahead at 18:00. The series starts an hour later, so its occurrences fall
            // at 19:00 on days 7 and 14 after start.
            DateTime start = DateTime.Today.AddDays(3).AddHours(18);
            AppointmentItem single = Appointment("Chorprobe", start, 90, "Jugend");
            AppointmentItem series = Appointment("Jugendkreis", start.AddHours(1), 60, null);
            Ui.Run(() =>
            {
                AddCategory("Jugend");
                // GetRecurrencePattern makes the saved single item a series, here ending 28 days
                // after the start date.
                RecurrencePattern pattern = series.GetRecurrencePattern();
                pattern.PatternEndDate = start.Date.AddDays(28);
                series.Save();
                // The occurrence a week later gets another place, and the one two weeks later is
                // deleted. This should yield one variant and one exception record.
                AppointmentItem changed = pattern.GetOccurrence(start.AddHours(1).AddDays(7));
                changed.Location = "Keller";
                changed.Save();
                pattern.GetOccurrence(start.AddHours(1).AddDays(14)).Delete();
                Ui.Get<CheckBox>("cbCyclicEventsToo").Checked = true;
                Ui.Get<RadioButton>("rbKonflikteManuellBestaetigen").Checked = true;
            });
            Tick("cbOLtoCK");
            // The write settings use the group at index 1, a fixed status and public display.
            WriteSettingsForAll(1, "rbDisplayPublicOLtoCK");
            Assert.Equal(new[] { "Fertig" }, Ui.Sync("OK"));

            string singleID = (string)single.UserProperties["ckEventID"]!.Value!;
            Assert.Equal("Chorprobe", (string?)Ui.Event(singleID)["title"]);
            // The record stores the start to the minute, with seconds always "00".
            Assert.Equal(start.ToString("yyyy-MM-dd HH:mm:00"), (string?)Ui.Event(singleID)["from_date_time"]);
            Assert.Equal("fix", (string?)Ui.Event(singleID)["plan_state"]);
            Assert.Equal("public", (string?)Ui.Event(singleID)["mapping"]);
            Assert.Equal(single.GlobalAppointmentID, (string?)Ui.Event(singleID)["outlook_id"]);
            string masterID = (string)series.UserProperties["ckEventID"]!.Value!;
            Assert.Equal("CycleMaster", (string?)Ui.Event(masterID)["event_type"]);
            // Child records point to their master through event_id. The variant carries the
            // changed place, and the exception carries the deleted date.
            List<System.Text.Json.Nodes.JsonObject> children = Ui.Events.Select(node => node!.AsObject()).Where(ev => (string?)ev["event_id"] == masterID).ToList();
            Assert.Contains(children, ev => (string?)ev["event_type"] == "CycleVariant" && (string?)ev["place"] == "Keller");
            Assert.Contains(children, ev => (string?)ev["event_type"] == "CycleException" && (string?)ev["from_date"] == start.AddDays(14).ToString("yyyy-MM-dd"));
        }

        [Fact]
        public void OLtoCKDeletesRecordsWhoseOutlookItemIsGoneOnlyAfterYes()
        {
            Ui.Run(() => Ui.Get<RadioButton>("rbKonflikteManuellBestaetigen").Checked = true);
            Tick("cbCKtoOL");
            Ui.Sync("OK");
            Ui.Run(() => { Item("Gottesdienst").Delete(); Ui.Get<CheckBox>("cbDeletionsToo").Checked = true; });
            Tick("cbOLtoCK");

            // No refuses deleting record 1 from CKalender, so its deleted flag stays "0".
            Assert.Equal(new[] { "TERMINLÖSCHUNG Outlook -> CKalender", "Fertig" }, Ui.Sync("No", "OK"));
            Assert.Equal("0", (string?)Ui.Event("1")["deleted"]);
            // ein Termin, der in CKalender inzwischen fehlt, wird übergangen
            Ui.Run(() => Item("Jugendfreizeit").Delete());
            Ui.Click("btnStart");
            // The second run is started and held at the deletion dialog. The data file is edited
            // while the dialog is open.
            Ui.WaitUntil(() => Ui.Run(() => System.Windows.Forms.Application.OpenForms.Cast<Form>().Any(form => form.Text == "TERMINLÖSCHUNG Outlook -> CKalender")));
            System.Text.Json.Nodes.JsonObject data = System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(Ui.DataFile))!.AsObject();
            // Record 2 is removed from the data file while the run waits, so the sync cannot load
            // it when it reaches Jugendfreizeit.
            data["events"]!.AsArray().Remove(data["events"]!.AsArray().Single(ev => (string?)ev!["id"] == "2"));
            File.WriteAllText(Ui.DataFile, data.ToJsonString());
            // Yes now deletes record 1, and the missing record 2 is logged and skipped.
            Assert.Equal(new[] { "TERMINLÖSCHUNG Outlook -> CKalender", "Fertig" }, Ui.Finish("Yes", "OK"));
            Assert.Equal("1", (string?)Ui.Event("1")["deleted"]);
            Assert.Contains("-> Übergangen, da CKalender-Termin 2 nicht geladen werden konnte!", Ui.Log);
        }

        [Fact]
        public void ASecondRunPassesOverEveryPairAndAConflictIsHandledAsTheModeSays()
        {
            // Both directions run. The first sync links the three records to their items, and the
            // second sync finds nothing to do.
            Ui.Run(() => { Ui.Get<CheckBox>("cbCyclicEventsToo").Checked = true; Ui.Get<RadioButton>("rbKonflikteManuellBestaetigen").Checked = true; });
            Tick("cbCKtoOL");
            Tick("cbOLtoCK");
            Ui.Sync("OK");
            Assert.Equal(new[] { "Fertig" }, Ui.Sync("OK"));
            // Three pairs exist after the first run: the single, the all-day item and the series.
            // Each one is reported as already up to date on both sides.
            Assert.Equal(3, Ui.Log.Split('\n').Count(line => line.Contains("-> Termin bereits beidseitig aktuell -> übergangen")));
            Assert.Equal(2, Ui.Log.Split('\n').Count(line => line.Trim() == "0 Termineinträge"));

            Thread.Sleep(1100);
            // Both sides change the same record after the last sync, which makes a conflict.
            Ui.Run(() => { AppointmentItem item = Item("Gottesdienst"); item.Subject = "Gottesdienst (Outlook)"; item.Save(); });
            Ui.EditEvent("1", ev => { ev["title"] = "Gottesdienst (CKalender)"; ev["updated_at"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); });
            Ui.Run(() => Ui.Get<RadioButton>("rbKeepConflictsUndone").Checked = true);
            Ui.Sync("OK");
            // In keep mode the conflict is only logged, and the CKalender title stays as it was.
            Assert.Contains("-> Terminkonflikt aufgrund Voreinstellung unbearbeitet übergangen!", Ui.Log);
            Assert.Equal("Gottesdienst (CKalender)", (string?)Ui.Event("1")["title"]);
            // Overwrite with direction index 0 lets the CKalender title win. The Outlook item is
            // renamed and stays the only one with that subject.
            Ui.Run(() => { Ui.Get<RadioButton>("rbOverwriteConflictsInDirection").Checked = true; Ui.Get<ComboBox>("ckOverwriteConflictsInDirection").SelectedIndex = 0; });
            Ui.Sync("OK");
            Assert.Single(Ui.Calendar, item => item.Subject == "Gottesdienst (CKalender)");
        }

        [Fact]
        public void OverwritingConflictsLeavesItemsWithoutConflictToTheirOwnDirection()
        {
            // Exists only in Outlook, so the overwrite setting does not apply. It is written to
            // CKalender like any new item.
            AppointmentItem item = Appointment("Konzert", DateTime.Today.AddDays(2).AddHours(20), 120, null);
            Tick("cbCKtoOL");
            Tick("cbOLtoCK");
            Ui.Run(() =>
            {
                Ui.Get<RadioButton>("rbOverwriteConflictsInDirection").Checked = true;
                Ui.Get<ComboBox>("ckOverwriteConflictsInDirection").SelectedIndex = 0;
            });
            WriteSettingsForAll(0, "rbDisplayInternalOLtoCK");
            Assert.Equal(new[] { "Fertig" }, Ui.Sync("OK"));
            Assert.Equal("Konzert", (string?)Ui.Event((string)item.UserProperties["ckEventID"]!.Value!)["title"]);
        }

        [Fact]
        public void InConfirmAllModeEachItemWaitsForItsButton()
        {
            Tick("cbCKtoOL");
            // With no conflict mode chosen, every item waits for a button. Here the first item,
            // Gottesdienst, is skipped and the second is written.
            Assert.Equal(new[] { "Fertig" }, Ui.Sync("btnUebergehen", "btnCKtoOL", "OK"));
            Assert.Equal(new[] { "Jugendfreizeit" }, Ui.Calendar.Select(item => item.Subject));
            Assert.Contains("-> Manuell übergangen!", Ui.Log);
            // Cancelling ends the run early with an Abbruch dialog, and the calendar keeps its
            // single item.
            Assert.Equal(new[] { "Abbruch" }, Ui.Sync("btnAbbrechen", "OK"));
            Assert.Single(Ui.Calendar);
        }

        [Fact]
        public void OLtoCKButtonWritesWithTheDetailSettingsTakenFromTheItemOnceComplete()
        {
            Ui.Run(() => AddCategory("Jugend"));
            // The category Jugend gives the group, so the record is stored with group id "2".
            AppointmentItem item = Appointment("Jugendgottesdienst", DateTime.Today.AddDays(5).AddHours(18), 60, "Jugend");
            Tick("cbOLtoCK");
            // die Anzeige kommt nicht aus Outlook: erst nach der Auswahl wird geschrieben
            Ui.Click("btnStart");
            // Without a display choice the write is refused with a warning. The run stays open
            // until Finish answers again after the radio button is set.
            Assert.Equal(new[] { "ACHTUNG" }, Ui.Person("btnOLtoCK", "OK"));
            Ui.Run(() => Ui.Get<RadioButton>("rbDisplayInternalOLtoCK").Checked = true);
            Assert.Equal(new[] { "Fertig" }, Ui.Finish("btnOLtoCK", "OK"));
            System.Text.Json.Nodes.JsonObject record = Ui.Event((string)item.UserProperties["ckEventID"]!.Value!);
            Assert.Equal("[\"2\"]", record["group_ids"]!.ToJsonString());
            Assert.Equal("fix", (string?)record["plan_state"]);
            Assert.Equal("internal", (string?)record["mapping"]);
        }

        [Fact]
        public void AnOldOutlookEntryIDAtTheGatewayBecomesTheGlobalAppointmentID()
        {
            AppointmentItem item = Appointment("Gottesdienst", new DateTime(2027, 1, 10, 10, 0, 0), 90, "Gottesdienste");
            // Stores the item's EntryID where the GlobalAppointmentID is expected. Keep mode
            // ensures that only the ID rewrite is checked, not a conflict outcome.
            Ui.EditEvent("1", ev => ev["outlook_id"] = item.EntryID);
            Ui.Run(() => Ui.Get<RadioButton>("rbKeepConflictsUndone").Checked = true);
            Tick("cbCKtoOL");
            Ui.Sync("OK");
            Assert.Equal(item.GlobalAppointmentID, (string?)Ui.Event("1")["outlook_id"]);
        }

        [Fact]
        public void TextNoteResponsibleAndTimeTextComeBackUnchangedFromCKToOLToCK()
        {
            Ui.Run(() => Ui.Get<RadioButton>("rbKonflikteManuellBestaetigen").Checked = true);
            Tick("cbCKtoOL");
            Ui.Sync("OK");
            Thread.Sleep(1100);
            // Only the place changes in Outlook, so text, note, responsible and time text in the
            // body must survive the round trip into their own fields.
            Ui.Run(() => { AppointmentItem item = Item("Gottesdienst"); item.Location = "Stadtkirche, Seiteneingang"; item.Save(); });
            Ui.Run(() => { AppointmentItem item = Item("Jugendfreizeit"); item.Location = "Zeltplatz"; item.Save(); });
            AppointmentItem feast = Appointment("Sommerfest", DateTime.Today.AddDays(3).AddHours(15), 180, null);
            AppointmentItem audit = Appointment("Kassenprüfung", DateTime.Today.AddDays(4).AddHours(19), 60, null);
            // One body has plain text with no blank line after it, and the other has only a
            // prefixed line. The prefixed line goes to responsible and leaves the text empty.
            Ui.Run(() => { feast.Body = "Grillen und Spiele"; feast.Save(); audit.Body = "Verantwortlich: Herr Klein"; audit.Save(); });
            Tick("cbOLtoCK");
            WriteSettingsForAll(0, "rbDisplayInternalOLtoCK");
            Ui.Sync("OK");

            System.Text.Json.Nodes.JsonObject record = Ui.Event("1");
            Assert.Equal("Stadtkirche, Seiteneingang", (string?)record["place"]);
            Assert.Equal("Familiengottesdienst mit Taufe", (string?)record["text"]);
            Assert.Equal("Kirchencafé danach", (string?)record["note"]);
            Assert.Equal("Pfarrerin Weber", (string?)record["responsible"]);
            Assert.Equal("Einlass ab 9:30 Uhr", (string?)record["time_text"]);
            Assert.Equal("[{\"title\":\"Musik\",\"content\":\"Posaunenchor\",\"mapping\":\"public\"},{\"title\":\"Küster\",\"content\":\"Herr Klein\",\"mapping\":\"internal\"}]",
                record["event_fields"]!.ToJsonString(new System.Text.Json.JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
            // ein Body nur aus Text, ohne Leerzeile danach, und einer nur aus einer Zeile mit Präfix
            Assert.Equal("Wochenende im Freizeitheim", (string?)Ui.Event("2")["text"]);
            Assert.Equal("Grillen und Spiele", (string?)Ui.Event((string)feast.UserProperties["ckEventID"]!.Value!)["text"]);
            record = Ui.Event((string)audit.UserProperties["ckEventID"]!.Value!);
            Assert.Equal("", (string?)record["text"]);
            Assert.Equal("Herr Klein", (string?)record["responsible"]);
        }

        [Fact]
        public void AnAllDaySeriesComesBackToOutlookWithItsDeletedOccurrenceOnItsOwnDate()
        {
            // An all-day item from tomorrow, turned into a series ending 21 days later. The
            // occurrence on day 7 is deleted before the first sync.
            DateTime start = DateTime.Today.AddDays(1);
            AppointmentItem series = Appointment("Bibelkreis", start, 24 * 60, null);
            Ui.Run(() =>
            {
                series.AllDayEvent = true;
                series.GetRecurrencePattern().PatternEndDate = start.AddDays(21);
                series.Save();
                series.GetRecurrencePattern().GetOccurrence(start.AddDays(7)).Delete();
                Ui.Get<CheckBox>("cbCyclicEventsToo").Checked = true;
                Ui.Get<RadioButton>("rbKonflikteManuellBestaetigen").Checked = true;
            });
            Tick("cbOLtoCK");
            WriteSettingsForAll(0, "rbDisplayInternalOLtoCK");
            Ui.Sync("OK");
            Thread.Sleep(1100);
            string masterID = (string)series.UserProperties["ckEventID"]!.Value!;
            // Renames the master at the gateway, newer than the sync thanks to the sleep. This
            // forces CK -> OL to rewrite the series.
            Ui.EditEvent(masterID, ev => { ev["title"] = "Bibelkreis neu"; ev["updated_at"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); });
            // Unticking OL -> CK makes the second run go only from CKalender to Outlook.
            Ui.Run(() => Ui.Get<CheckBox>("cbOLtoCK").Checked = false);
            Tick("cbCKtoOL");
            Ui.Sync("OK");
            Assert.True(Item("Bibelkreis neu").AllDayEvent);
            RecurrencePattern pattern = Item("Bibelkreis neu").GetRecurrencePattern();
            Assert.Equal("Bibelkreis neu", pattern.GetOccurrence(start).Subject);
            // The rewritten series still lacks day 7, so the exception kept its own date through
            // the round trip.
            Assert.Throws<ArgumentException>(() => pattern.GetOccurrence(start.AddDays(7)));
        }
    }
}

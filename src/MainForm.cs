/*
 * Two-way sync between CK events, read and written as JSON through CKRequest.Send, and
 * appointments in the selected Outlook calendar folder. DoSync runs up to three passes: CK to
 * Outlook, Outlook to CK, then deletion of CK events whose Outlook item is gone. Each pair goes
 * through ProcessEvent, which compares both sides' modification times with the last-sync time kept
 * on the CK record, detects conflicts, and either writes at once or waits for a direction button.
 * The nextProcessCommand string links the buttons to the running sync, and three id maps stop the
 * passes from handling a pair twice. The rest maps fields, body text and recurrence, fills lists,
 * logs, and saves or loads an auto-sync setup in the registry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CKSync2
{
    public partial class MainForm : Form
    {

        /** Logging Admin **/
        private const string FilenameLog = "CKSync2Log.txt";
        /// <summary>
        /// Both log names are relative paths, so the files land in the process's current working
        /// directory; the constructor deletes them, so the file logs cover one program run while
        /// Log keeps appending to them.
        /// </summary>
        private const string FilenameLogDebug = "CKSync2DebugLog.txt";


        /** processing variables **/
        private uint counterEventsCKWritten = 0;
        /// <summary>
        /// These run counters are zeroed at the start of DoSync and printed in its closing summary;
        /// ProcessEvent, ProcessCKCycleVariantOrExceptionToOL and the deletion pass raise them only
        /// after a write or delete has gone through.
        /// </summary>
        private uint counterEventsOLWritten = 0;
        private uint counterEventsCKDeleted = 0;
        private uint counterEventsOLDeleted = 0;
        /// <summary>
        /// Shared between the buttons and the running sync. ProcessEvent sets
        /// "WAITING_FOR_BUTTON_COMMAND", "AUTO", "CKtoOL" or "OLtoCK"; the click handlers overwrite
        /// it with "CKtoOL", "OLtoCK", "Uebergehen", "Stop" or "Abbrechen"; the DoSync loops leave
        /// their pass when it holds "Stop" or "Abbrechen".
        /// </summary>
        private string nextProcessCommand = "";
        /// <summary>
        /// CK event id to Outlook GlobalAppointmentID for every pair handled this run, including
        /// pairs skipped as already in sync on both sides. The OL to CK pass skips any appointment
        /// whose ckEventID user property is a key here.
        /// </summary>
        private Dictionary<string, string> CKIDsOLIDsProcessed = new Dictionary<string, string>();
        /// <summary>
        /// Same mapping, but filled only when an event was actually written in either direction;
        /// the CK to OL pass applies a cycle variant or exception only if its master's CK id is a
        /// key here.
        /// </summary>
        private Dictionary<string, string> CKIDsOLIDsProcessedReally = new Dictionary<string, string>();
        /// <summary>
        /// CK event id to GlobalAppointmentID of Outlook items this run deleted, either for a
        /// deleted CK event or when a recurring item was replaced by a new one; the OL to CK pass
        /// searches its values to skip those items.
        /// </summary>
        private Dictionary<string, string> CKIDsOLIDsDeleted = new Dictionary<string, string>();
        /// <summary>
        /// Group id to group title from "LoadCKReadableGroups", loaded once and reused while not
        /// empty. Besides filling the CK to OL list it turns Outlook category names back into group
        /// ids.
        /// </summary>
        private Dictionary<string, string> CKReadableGroups = new Dictionary<string, string>();
        /// <summary>
        /// Same cache for writable groups; it feeds the list that picks the groups assigned to
        /// events written from Outlook to CK.
        /// </summary>
        private Dictionary<string, string> CKWriteableGroups = new Dictionary<string, string>();

        public MainForm()
        {
            InitializeComponent();
            textBoxLog.ScrollBars = ScrollBars.Vertical;
            Text = "CKSync2 V. " + CKInit.CK_SYNC2_VERSION + " (" + CKInit.MODE + ")";
            // The bulk delete button is shown only in the two modes tested here and hidden in
            // every other mode.
            if (CKInit.MODE == "LOKAL" || CKInit.MODE == "ALDENEX_LOKAL")
            {
                btnDeleteAllOutlookEvents.Show();
            }
            else
            {
                btnDeleteAllOutlookEvents.Hide();
            }
            // Deleting both files before the first Log call makes each start begin with fresh log
            // files.
            File.Delete(FilenameLog);
            File.Delete(FilenameLogDebug);
            this.Log("CKSync2 V. " + CKInit.CK_SYNC2_VERSION + " (" + CKInit.MODE + ")");
        }

        /// <summary>
        /// Loads one CK event by id. The JSON answer is an array and only a result with exactly one
        /// element is accepted; a failed response, an empty array or several matches all give null.
        /// </summary>
        private CKEvent? LoadCKEvent(string ckEventID)
        {
            CKResponse response = CKRequest.Send("LoadCKEvent", "EventID=" + ckEventID, null);
            if (response.isOK())
            {
                CKEvent[]? ckEventArray = System.Text.Json.JsonSerializer.Deserialize<CKEvent[]>(response.JSON);
                if (ckEventArray != null)
                {
                    if (ckEventArray.Length == 1)
                    {
                        return ckEventArray[0];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Builds the "LoadCKEvents" query from the filter controls. With both dates checked,
        /// cyclic on, deletions off and groups 3 and 7 selected it sends
        /// "&amp;From=yyyy-MM-dd&amp;Until=yyyy-MM-dd&amp;Cyclic=1&amp;Deleted=0&amp;Groups=3,7".
        /// With no group selected it warns and returns null, and DoSync then keeps an empty event
        /// array.
        /// </summary>
        private CKResponse? LoadCKEvents()
        {
            if (lbCKReadableGroups.SelectedItems.Count < 1)
            {
                MessageBox.Show("Bitte wählen Sie zuerst zu synchronisierende Gruppen aus!", "Achtung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
            string additionalParameters = "";
            if (dtpFrom.Checked)
            {
                additionalParameters += "&From=" + dtpFrom.Value.ToString("yyyy-MM-dd");
            }
            if (dtpUntil.Checked)
            {
                additionalParameters += "&Until=" + dtpUntil.Value.ToString("yyyy-MM-dd");
            }
            additionalParameters += "&Cyclic=" + (cbCyclicEventsToo.Checked ? "1" : "0");
            additionalParameters += "&Deleted=" + (cbDeletionsToo.Checked ? "1" : "0");
            additionalParameters += "&Groups=";
            string additionalSeparator = "";
            // The items are KeyValuePair<string,string> because the list is bound to the
            // CKReadableGroups dictionary; the Key is the group id sent to the server.
            foreach (KeyValuePair<string, string> groupPair in lbCKReadableGroups.SelectedItems)
            {
                additionalParameters += additionalSeparator + groupPair.Key;
                additionalSeparator = ",";
            }
            return CKRequest.Send("LoadCKEvents", additionalParameters, null);
        }

        /// <summary>
        /// Walks every item of the selected calendar folder and keeps those that pass the same
        /// filters as the CK query: recurring items only when cyclic is checked, the date range,
        /// and the category selection. Recurring items are tested with their whole pattern span, so
        /// a series that overlaps the range is kept even when its first occurrence lies before it.
        /// </summary>
        private List<Microsoft.Office.Interop.Outlook.AppointmentItem> LoadOLEvents()
        {
            List<Microsoft.Office.Interop.Outlook.AppointmentItem> items = new List<Microsoft.Office.Interop.Outlook.AppointmentItem>();
            // Day bounds are taken from the pickers whether or not their check box is set; they
            // are applied only when the matching box is checked.
            DateTime dtDayStart = GetDayStart(dtpFrom.Value);
            DateTime dtDayEnd = GetDayEnd(dtpUntil.Value);
            foreach (Microsoft.Office.Interop.Outlook.AppointmentItem ai in Program.myCurrentSelectedOutlookCalendarFolder.Items)
            {
                if (cbCyclicEventsToo.Checked || !ai.IsRecurring)
                {
                    DateTime startDateTime = ai.Start;
                    DateTime endDateTime = ai.End;
                    if (ai.IsRecurring)
                    {
                        Microsoft.Office.Interop.Outlook.RecurrencePattern rp = ai.GetRecurrencePattern();
                        startDateTime = rp.PatternStartDate;
                        endDateTime = rp.PatternEndDate;
                    }
                    if (dtpFrom.Checked)
                    {
                        // An all-day appointment ends at midnight of the next day, so one ending
                        // exactly at From 00:00 belongs to the day before and is dropped; a timed
                        // appointment ending at that instant is still kept because its test is
                        // strict.
                        if (ai.AllDayEvent)
                        {
                            if (endDateTime <= dtDayStart)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            if (endDateTime < dtDayStart)
                            {
                                continue;
                            }
                        }
                    }
                    if (dtpUntil.Checked)
                    {
                        // Anything starting after 23:59:59.999 of the Until day is dropped; an
                        // appointment that started earlier and runs into the range passes.
                        if (startDateTime > dtDayEnd)
                        {
                            continue;
                        }
                    }
                    bool bCategoryOk = false;
                    // An appointment without categories passes only if the pseudo entry "- OHNE
                    // KATEGORIE -" that LoadOLCategories adds is among the selected items.
                    if (ai.Categories == null)
                    {
                        foreach (KeyValuePair<string, string> categoryPair in lbOLCategories.SelectedItems)
                        {
                            if (categoryPair.Value == "- OHNE KATEGORIE -")
                            {
                                bCategoryOk = true;
                                break;
                            }
                        }
                        if (!bCategoryOk) continue;
                    }
                    else
                    {
                        // Categories is a single string; it is split on ';' and the appointment
                        // passes when any part equals the Value (the name) of a selected category.
                        string[] olCategories = ai.Categories.Split(';');
                        foreach (KeyValuePair<string, string> categoryPair in lbOLCategories.SelectedItems)
                        {
                            if (olCategories.Contains(categoryPair.Value))
                            {
                                bCategoryOk = true;
                                break;
                            }
                        }
                        if (!bCategoryOk) continue;
                    }
                    items.Add(ai);
                }
            }
            return items;
        }

        /// <summary>
        /// Runs one whole sync on the UI thread: reset counters, maps and progress; check
        /// prerequisites and log in; migrate old Outlook ids; load both sides and size the progress
        /// bar; run up to three passes, each stopped by "BREAK" or by Stop/Abbrechen; then log a
        /// summary and restore the controls. Because ProcessEvent awaits while it waits for a
        /// button, clicks are handled between and during events.
        /// </summary>
        public async Task DoSync()
        {
            textBoxLog.Clear();
            Log();
            if (CKInit.DO_AUTOSYNC)
            {
                Log("Start Auto-Sync");
            }
            else
            {
                Log("Start");
            }
            counterEventsCKWritten = 0;
            counterEventsOLWritten = 0;
            counterEventsCKDeleted = 0;
            counterEventsOLDeleted = 0;
            btnStart.Enabled = false;
            btnStop.Enabled = true;
            btnUebergehen.Enabled = true;
            btnAbbrechen.Enabled = true;
            // Maximum starts at 0 here and is raised by each loaded list below, so one bar spans
            // the items of all passes together.
            this.resetProgressBarTo();
            // process holds the last ProcessEvent result; each later pass runs only while it is
            // still "CONTINUE".
            string process = "CONTINUE";
            this.nextProcessCommand = "";
            this.CKIDsOLIDsProcessed.Clear();
            this.CKIDsOLIDsProcessedReally.Clear();
            this.CKIDsOLIDsDeleted.Clear();
            bool bCKFound = false;
            bool bOLFound = false;
            CKEvent[]? ckArray = new CKEvent[] { };
            List<Microsoft.Office.Interop.Outlook.AppointmentItem> olEvents = new List<Microsoft.Office.Interop.Outlook.AppointmentItem>();
            List<string> ckEventIDsToDeleteBecauseOfDeletedInOutlook = new List<string>();
            // Prüfung
            if (!this.checkAllStartVoraussetzungenWithMessages())
            {
                Log("Abbruch, da nicht alle notwendigen Voraussetzungen erfüllt!");
                return;
            }
            // Runs before any lookup by GlobalAppointmentID, because it rewrites Outlook ids
            // stored on the CK side that still use the old entry id form.
            this.GetAndConvertOldEntryIDsToGlobalAppointmentIDs();
            if (cbCKtoOL.Checked)
            {
                CKResponse? ckResponse = LoadCKEvents();
                if (ckResponse != null)
                {
                    if (ckResponse.isOK())
                    {
                        // A JSON "null" answer deserializes to null and is replaced by an empty
                        // array, so the pass below just reports zero events.
                        ckArray = System.Text.Json.JsonSerializer.Deserialize<CKEvent[]>(ckResponse.JSON);
                        if (ckArray == null) ckArray = new CKEvent[] { };
                        progressBar.Maximum += ckArray.Length;
                    }
                }
            }
            if (cbOLtoCK.Checked)
            {
                olEvents = this.LoadOLEvents();
                progressBar.Maximum += olEvents.Count;
            }
            // Deletion candidates are gathered before any pass writes, so they reflect the Outlook
            // folder as it was at the start of the run.
            if (cbOLtoCK.Checked && cbDeletionsToo.Checked)
            {
                ckEventIDsToDeleteBecauseOfDeletedInOutlook = this.findCKEventIDsDeletedInOutlook();
                progressBar.Maximum += ckEventIDsToDeleteBecauseOfDeletedInOutlook.Count;
            }
            // A step of 0 only refreshes the label to "0 / max" after all maxima were added up.
            this.updateProgressBarStep(0); // nur reset anzeigen
            // main loop
            if (process == "CONTINUE" && cbCKtoOL.Checked)
            {
                Log();
                // German endings follow the count: 1 gives "1 zu synchronisierenden
                // CKalender-Termin", 3 gives "3 zu synchronisierende CKalender-Termine".
                string count_text = "" + ckArray.Length + " zu synchronisierende" + (ckArray.Length == 1 ? "n" : "") + " CKalender-Termin" + (ckArray.Length != 1 ? "e" : "");
                if (cbCyclicEventsToo.Checked)
                {
                    count_text += "/-Zyklusausprägung" + (ckArray.Length != 1 ? "en" : "");
                }
                count_text += " gefunden ...";
                Log(count_text);
                foreach (CKEvent ckEvent in ckArray)
                {
                    // In this pass the CK side always exists; bOLFound is decided per event below.
                    bCKFound = true;
                    bOLFound = false;
                    // getFortschrittText(1) shows the number of the item now being handled, one
                    // ahead of the bar value: value 3 with maximum 10 gives "4/10".
                    string logText_Event = this.getFortschrittText(1) + ": " + getTimeStringCK(ckEvent);
                    logText_Event += ": \"" + ckEvent.title + "\"";
                    logText_Event += " [" + this.getEventtypDeutsch(ckEvent);
                    if (ckEvent.deleted == "1")
                    {
                        logText_Event += " - GELÖSCHT";
                    }
                    logText_Event += "]";
                    Log();
                    Log(logText_Event);
                    this.DisplayCKEvent(ckEvent);
                    rtbOL.Clear();
                    // Single events and series masters each map to one Outlook item; variants and
                    // exceptions are applied to an occurrence of the master's item instead.
                    if (ckEvent.event_type == "Single" || ckEvent.event_type == "CycleMaster")
                    {
                        Microsoft.Office.Interop.Outlook.AppointmentItem olEvent = null;
                        if (!isEmpty(ckEvent.outlook_id))
                        {
                            // An event whose item is gone from the calendar but lies in Deleted
                            // Items counts as deleted in Outlook and is not recreated; one found
                            // in neither place gets a new item below.
                            olEvent = this.getOLEventInOutlookByGlobalAppointmentID(ckEvent.outlook_id);
                            if (olEvent == null && this.getOLEventInOutlookDeletedItemsByGlobalAppointmentID(ckEvent.outlook_id) != null)
                            {
                                Log("-> Übergangen, da Outlook-seitig bereits explizit gelöscht!");
                                // The step is counted here because continue skips the step at the
                                // end of the loop body.
                                this.updateProgressBarStep(1);
                                continue; // Termin von CK nach OL übergehen, da er OL-seitig bereits gelöscht wurde
                            }
                        }
                        if (olEvent == null)
                        {
                            // Clearing outlook_id marks the pair as new; the new item's
                            // GlobalAppointmentID reaches the server once WriteCKEventToOL has
                            // saved it.
                            ckEvent.outlook_id = "";
                            olEvent = Program.myCurrentSelectedOutlookCalendarFolder.Items.Add(Microsoft.Office.Interop.Outlook.OlItemType.olAppointmentItem);
                            bOLFound = false;
                        }
                        else
                        {
                            bOLFound = true;
                            this.DisplayOLEvent(olEvent);
                        }
                        // Only "BREAK" ends this pass early; any other result moves on to the next
                        // event.
                        process = await this.ProcessEvent(ckEvent, olEvent, "CKtoOL", bCKFound, bOLFound); // switch from CK -> OL
                        if (process == "BREAK")
                        {
                            break; // Schleife abbrechen
                        }
                    }
                    else if (ckEvent.event_type == "CycleVariant" || ckEvent.event_type == "CycleException")
                    {
                        // A variant's event_id is its master's CK id. The variant is applied only
                        // when that master came earlier in ckArray and was really written in this
                        // run.
                        if (!this.CKIDsOLIDsProcessedReally.ContainsKey(ckEvent.event_id))
                        {
                            Log("-> Übergangen, da kein zugehöriger MASTER-Termin synchronisiert!");
                        }
                        else
                        {
                            Microsoft.Office.Interop.Outlook.AppointmentItem olMasterEvent = null;
                            string master_outlook_id = "";
                            // Each key of the really-written map was added to this map in the same
                            // step, so the lookup finds the master's GlobalAppointmentID.
                            this.CKIDsOLIDsProcessed.TryGetValue(ckEvent.event_id, out master_outlook_id);
                            if (!isEmpty(master_outlook_id))
                            {
                                // The variant record takes over its master's Outlook id before the
                                // occurrence is changed.
                                ckEvent.outlook_id = master_outlook_id;
                                olMasterEvent = this.getOLEventInOutlookByGlobalAppointmentID(master_outlook_id);
                            }
                            if (olMasterEvent == null)
                            {
                                // A deleted variant or exception without a master item needs
                                // nothing done, so only a live one triggers the error dialog.
                                if (ckEvent.deleted != "1")
                                {
                                    MessageBox.Show("Achtung: Keine zugehöriger Outlook-Termin für diese Zyklusvariante/Ausnahme gefunden!", "Achtung", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                            else
                            {
                                this.ProcessCKCycleVariantOrExceptionToOL(ckEvent, olMasterEvent);
                            }
                        }
                    }
                    else
                    {
                        // Any other event_type ends DoSync with an exception.
                        throw new NotSupportedException();
                    }
                    this.updateProgressBarStep(1);
                    // DoEvents runs pending clicks now, so the check below sees Stop or Abbrechen
                    // even when ProcessEvent did not wait for a button.
                    Application.DoEvents();
                    if (this.nextProcessCommand == "Abbrechen" || this.nextProcessCommand == "Stop")
                    {
                        break;
                    }
                }
            }
            // main loop
            if (process == "CONTINUE" && cbOLtoCK.Checked)
            {
                Log();
                Log(olEvents.Count() + " zu synchronisierende" + (olEvents.Count == 1 ? "n" : "") + " Outlook-Termin" + (olEvents.Count != 1 ? "e" : "") + " gefunden ...");
                foreach (Microsoft.Office.Interop.Outlook.AppointmentItem olEvent in olEvents)
                {
                    bCKFound = false;
                    bOLFound = true;
                    CKEvent? ckEvent = null;
                    if (cbDeletionsToo.Checked)
                    {
                        // CHECK FOR DELETED CK EVENT
                        try
                        {
                            // With deletions on, appointments this run deleted or replaced are
                            // skipped; any exception while reading the item's GlobalAppointmentID
                            // skips it as well.
                            if (this.CKIDsOLIDsDeleted.ContainsValue(olEvent.GlobalAppointmentID))
                            {
                                this.updateProgressBarStep(1);
                                continue;
                            }
                        }
                        catch
                        {
                            this.updateProgressBarStep(1);
                            continue;
                        }
                    }
                    string logText_Event = this.getFortschrittText(1) + ": " + getTimeStringOL(olEvent);
                    logText_Event += ": \"" + olEvent.Subject + "\"";
                    logText_Event += " [" + this.getEventtypDeutsch(olEvent) + "]";
                    Log();
                    Log(logText_Event);
                    this.DisplayOLEvent(olEvent);
                    rtbCK.Clear();
                    // The ckEventID user property links the appointment to its CK record;
                    // WriteCKEventToOL and WriteOLEventToCK set it.
                    string ckEventID = this.GetUserProperty("ckEventID", in olEvent);
                    // Pairs already handled in the CK to OL pass, whether written or found in
                    // sync, are not processed again in this direction.
                    if (!isEmpty(ckEventID) && this.CKIDsOLIDsProcessed.ContainsKey(ckEventID))
                    {
                        Log("-> Übergangen, da bereits in Gegenrichtung verarbeitet!");
                        this.updateProgressBarStep(1);
                        continue;
                    }
                    if (!isEmpty(ckEventID))
                    {
                        ckEvent = this.LoadCKEvent(ckEventID);
                    }
                    if (ckEvent != null)
                    {
                        bCKFound = true;
                        DisplayCKEvent(ckEvent);
                    }
                    else
                    {
                        // An appointment without a loadable CK record gets a blank CKEvent; with
                        // bCKFound false ProcessEvent sees no CK side and WriteOLEventToCK creates
                        // a new record.
                        ckEvent = new CKEvent();
                        // DateTime.MinValue formats as "0001-01-01 00:00:00", older than any real
                        // update time.
                        ckEvent.updated_at = DateTime.MinValue.ToString("yyyy-MM-dd HH:mm:ss");
                        bCKFound = false;
                    }
                    // "RETRY_SAME" comes back while the OL to CK detail settings are incomplete;
                    // the same appointment is processed again once the user had the chance to set
                    // them.
                    do
                    {
                        // ProcessEvent LOOP-----
                        process = await this.ProcessEvent(ckEvent, olEvent, "OLtoCK", bCKFound, bOLFound); // switch from OL -> CK
                    } while (process == "RETRY_SAME");
                    if (process == "BREAK")
                    {
                        break; // Schleife abbrechen
                    }
                    this.updateProgressBarStep(1);
                    Application.DoEvents();
                    if (this.nextProcessCommand == "Abbrechen" || this.nextProcessCommand == "Stop")
                    {
                        break;
                    }
                    ckEvent = null; // just to be sure
                }
            }
            // 3rd main loop
            if (process == "CONTINUE" && cbOLtoCK.Checked && cbDeletionsToo.Checked)
            {
                Log();
                Log(ckEventIDsToDeleteBecauseOfDeletedInOutlook.Count + " in CKalender zu löschende" + (ckEventIDsToDeleteBecauseOfDeletedInOutlook.Count == 1 ? "n" : "") + " Outlook-Termin" + (ckEventIDsToDeleteBecauseOfDeletedInOutlook.Count != 1 ? "e" : "") + " gefunden ...");
                // Candidates whose CK event cannot be loaded are skipped with a log line; every
                // other one needs an explicit yes before "DeleteCKEvent" is sent.
                foreach (string ckEventIdToDelete in ckEventIDsToDeleteBecauseOfDeletedInOutlook)
                {
                    CKEvent? ckEvent = this.LoadCKEvent(ckEventIdToDelete);
                    if (ckEvent == null)
                    {
                        Log("-> Übergangen, da CKalender-Termin " + ckEventIdToDelete + " nicht geladen werden konnte!");
                        this.updateProgressBarStep(1);
                        continue;
                    }
                    string logText_Event = this.getFortschrittText(1) + ": " + getTimeStringCK(ckEvent);
                    logText_Event += ": \"" + ckEvent.title + "\"";
                    logText_Event += " [" + this.getEventtypDeutsch(ckEvent) + " - ZUR LÖSCHUNG]";
                    Log();
                    Log(logText_Event);
                    this.DisplayCKEvent(ckEvent);
                    this.rtbOL.Clear();
                    if (MessageBox.Show("ACHTUNG: Dieser Termin wurde in Outlook gelöscht!\n\nSoll dieser auch in CKalender gelöscht werden?", "TERMINLÖSCHUNG Outlook -> CKalender", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        CKResponse deleteResponse = CKRequest.Send("DeleteCKEvent", "EventID=" + ckEventIdToDelete, null);
                        if (deleteResponse.isOK())
                        {
                            Log("-> Terminlöschung in CKalender erfolgreich!");
                            // The counter rises only when the delete response reports success.
                            counterEventsCKDeleted++;
                        }
                    }
                    if (process == "BREAK")
                    {
                        break; // Schleife abbrechen
                    }
                    this.updateProgressBarStep(1);
                    Application.DoEvents();
                    if (this.nextProcessCommand == "Abbrechen" || this.nextProcessCommand == "Stop")
                    {
                        break;
                    }
                }
            }
            string end_caption = "";
            string ende_text = "";
            // A button command or a "BREAK" result both count as cancelled; the bar is reset to 0
            // so the label reads "0 / 0".
            if (nextProcessCommand == "Abbrechen" || nextProcessCommand == "Stop" || process == "BREAK")
            {
                Log();
                Log("Abbruch!");
                this.resetProgressBarTo();
                end_caption = "Abbruch";
            }
            else
            {
                Log();
                Log("Fertig!");
                end_caption = "Fertig";
            }
            ende_text = "CKALENDER:\r\n";
            ende_text += counterEventsCKWritten.ToString() + " Termineinträge\r\n";
            ende_text += counterEventsCKDeleted.ToString() + " Terminlöschungen\r\n";
            ende_text += "\r\n";
            ende_text += "OUTLOOK:\r\n";
            ende_text += counterEventsOLWritten.ToString() + " Termineinträge\r\n";
            ende_text += counterEventsOLDeleted.ToString() + " Terminlöschungen";
            Log(ende_text);
            // In auto-sync mode the summary goes only to the log and console, so no dialog waits
            // for a user.
            if (!CKInit.DO_AUTOSYNC)
            {
                MessageBox.Show(ende_text, end_caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            btnCKtoOL.Enabled = false;
            btnOLtoCK.Enabled = false;
            btnUebergehen.Enabled = false;
            btnAbbrechen.Enabled = false;
            btnStop.Enabled = false;
            rtbCK.Clear();
            rtbOL.Clear();
            rtbCK.BackColor = SystemColors.Control;
            rtbOL.BackColor = SystemColors.Control;
            // unlock settings
            groupBoxSynchronisationsEinschraenkungen.Enabled = true;
            cbCKtoOL.Enabled = true;
            cbOLtoCK.Enabled = true;
            // Start is enabled again only if a direction is chosen and the overwrite direction
            // fits it.
            this.UpdateStartButtonState();
            if (CKInit.DO_AUTOSYNC)
            {
                Log("Ende Auto-Sync");
            }
        }

        /// <summary>
        /// Asks for all not-deleted CK events that carry an Outlook id; the answer maps CK id to
        /// GlobalAppointmentID. Every id not found in the selected calendar folder is returned,
        /// whether the item was deleted or lies elsewhere. Each check scans the whole folder.
        /// </summary>
        private List<string> findCKEventIDsDeletedInOutlook()
        {
            Cursor.Current = Cursors.WaitCursor;
            List<string> deletedCKEventIDs = new List<string>();
            CKResponse response = CKRequest.Send("LoadAllEventIDsOutlookIDsNotDeleted", "", null);
            if (response.isOK())
            {
                string jsonString = response.JSON;
                // An empty JSON array would not deserialize into a dictionary, so it is answered
                // with the empty list first.
                if (jsonString == "[]")
                {
                    return deletedCKEventIDs;
                }
                var jsonDictionary = System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(jsonString);
                foreach (KeyValuePair<string, string> pair in jsonDictionary)
                {
                    string ckEventID = pair.Key;
                    string olEventGlobalAppointmentID = pair.Value;
                    if (this.getOLEventInOutlookByGlobalAppointmentID(olEventGlobalAppointmentID) == null)
                    {
                        deletedCKEventIDs.Add(ckEventID);
                    }
                }
            }
            Cursor.Current = Cursors.Default;
            return deletedCKEventIDs;
        }

        /// <summary>
        /// Decides and performs the action for one pair and returns "CONTINUE", "BREAK" or
        /// "RETRY_SAME". Three times drive it: the CK record's updated_at, the Outlook item's
        /// latest modification including changed occurrences, and outlook_last_entry_time, which
        /// the writers store on the CK record after each sync. A missing side or an unparsable
        /// value stays DateTime.MinValue. curDirection matters only for "AUTO" and for the
        /// one-sided shortcuts.
        /// </summary>
        private async Task<string> ProcessEvent(CKEvent ckEvent, Microsoft.Office.Interop.Outlook.AppointmentItem olEvent, string curDirection, bool bCKFound, bool bOLFound)
        {
            bool bConflict = false;
            DateTime dtCKwasUpdated = DateTime.MinValue, dtOLwasUpdated = DateTime.MinValue, dtCKLastSyncedWithOL = DateTime.MinValue;

            // found also in either CK or OL or both?
            if (bCKFound)
            {
                // TryParse leaves MinValue on failure, so an empty updated_at counts as older than
                // any other time.
                DateTime.TryParse(ckEvent.updated_at, out dtCKwasUpdated);
            }
            if (bOLFound)
            {
                dtOLwasUpdated = this.getLastModificationTimeEventOrExceptions(ref olEvent);
                // The last-sync time is read only with an Outlook item present; otherwise it stays
                // MinValue and the shortcuts below are off.
                DateTime.TryParse(ckEvent.outlook_last_entry_time, out dtCKLastSyncedWithOL);
            }

            // CK background if more modifified
            if (bCKFound && dtCKwasUpdated > dtCKLastSyncedWithOL && bOLFound && dtCKLastSyncedWithOL < dtOLwasUpdated)
            {
                // Both panes turn green when each side changed after the last sync, the same
                // situation the conflict check below flags.
                rtbCK.BackColor = Color.PaleGreen; // current event is target to process
                rtbOL.BackColor = Color.PaleGreen; // current event is target to process
            }
            else if (bCKFound && dtCKwasUpdated > dtOLwasUpdated)
            {
                rtbCK.BackColor = Color.PaleGreen; // current event is target to process
                rtbOL.BackColor = SystemColors.Control;
            }
            // OL background if more modifified
            else if (bOLFound && dtCKwasUpdated < dtOLwasUpdated)
            {
                rtbCK.BackColor = SystemColors.Control;
                rtbOL.BackColor = Color.PaleGreen; // current event is target to process
            }
            else
            {
                // Equal times, or no side found, leave both panes neutral.
                rtbCK.BackColor = SystemColors.Control;
                rtbOL.BackColor = SystemColors.Control;
            }

            // LastSynced(AoutoSync) present... when setting there has been a successful sync in both directions and no need to refresh again
            if (dtCKLastSyncedWithOL > DateTime.MinValue)
            {
                // Example: last sync 10:00:00, CK updated 09:58:00, Outlook modified 10:00:00;
                // both are at or before the sync time, so the pair is skipped and recorded as
                // handled, which also keeps the OL to CK pass away from it.
                if (bCKFound && bOLFound && dtCKwasUpdated <= dtCKLastSyncedWithOL && dtOLwasUpdated <= dtCKLastSyncedWithOL)
                {
                    Log("-> Termin bereits beidseitig aktuell -> übergangen");
                    this.CKIDsOLIDsProcessed.TryAdd(ckEvent.id, olEvent.GlobalAppointmentID);
                    return "CONTINUE"; // to next event
                }
                // One-sided shortcuts check only the source side of the current pass and do not
                // record the pair, so the other pass may still handle it.
                if (bCKFound && (curDirection == "CKtoOL") && dtCKwasUpdated <= dtCKLastSyncedWithOL)
                {
                    Log("-> Termin für Synchronisationsrichtung CK -> OL bereits aktuell -> übergangen");
                    return "CONTINUE"; // to next event
                }
                if (bOLFound && (curDirection == "OLtoCK") && dtOLwasUpdated <= dtCKLastSyncedWithOL)
                {
                    Log("-> Termin für Synchronisationsrichtung OL -> CK bereits aktuell -> übergangen");
                    return "CONTINUE"; // to next event
                }
            }

            // CONFLICT Check
            if (bOLFound)
            {
                // With no stored sync time (MinValue) any pair found on both sides with a CK
                // update time counts as a conflict; a new CK record has updated_at MinValue and
                // never does.
                if (dtCKwasUpdated > dtCKLastSyncedWithOL && dtOLwasUpdated > dtCKLastSyncedWithOL)
                {
                    bConflict = true;
                    Log("-> Termin beidseitig aktualisiert -> Terminkonflikt!");
                }
                // CONTINUE when CONFLICT on "Keep unedited"
                if (bConflict && this.rbKeepConflictsUndone.Checked)
                {
                    Log("-> Terminkonflikt aufgrund Voreinstellung unbearbeitet übergangen!");
                    return "CONTINUE"; // to next event
                }
            }

            // Decide what action's taking place
            nextProcessCommand = "";
            // A deleted CK event always waits for a button, whatever mode is chosen; every other
            // event follows the radio buttons.
            if (this.rbAlleEinzelnBestaetigen.Checked || (this.rbKonflikteManuellBestaetigen.Checked && bConflict) || ckEvent.deleted == "1")
            {
                nextProcessCommand = "WAITING_FOR_BUTTON_COMMAND";
            }
            else if (this.rbOverwriteConflictsInDirection.Checked && bConflict)
            {
                // overwrite direction as selected
                if (this.ckOverwriteConflictsInDirection.SelectedIndex == 0)
                {
                    // Index 0 is "CKalender überschreibt Outlook" and index 1 the reverse,
                    // matching the combo box items.
                    nextProcessCommand = "CKtoOL";
                }
                else if (this.ckOverwriteConflictsInDirection.SelectedIndex == 1)
                {
                    nextProcessCommand = "OLtoCK";
                }
            }
            else
            {
                // AUTO
                nextProcessCommand = "AUTO";
            }

            if (nextProcessCommand == "WAITING_FOR_BUTTON_COMMAND")
            {
                // Only a direction with an existing source can be chosen: CK to Outlook needs the
                // CK record, Outlook to CK the Outlook item.
                this.btnCKtoOL.Enabled = bCKFound;
                this.btnOLtoCK.Enabled = bOLFound; // for ckEvents.deleted
                while (nextProcessCommand == "WAITING_FOR_BUTTON_COMMAND")
                {
                    // Polls every 100 ms; the await yields to the message loop, so button clicks
                    // can change nextProcessCommand while the sync is paused here.
                    await Task.Delay(100);
                }
            }

            // Execute action that has been decided before
            if (nextProcessCommand == "CKtoOL" || (nextProcessCommand == "AUTO" && curDirection == "CKtoOL"))
            {
                // For a deleted CK event, writing to Outlook means deleting the item, and only
                // after a yes in the dialog.
                if (ckEvent.deleted == "1")
                {
                    // DELETION !
                    if (MessageBox.Show("Soll dieser CKalender-seitig gelöschte Termin '" + ckEvent.title + "' auch in Outlook gelöscht werden?",
                            "TERMINLÖSCHUNG?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        string olGlobalAppointmentId = olEvent.GlobalAppointmentID; // save in case it is deleted
                        olEvent.Delete();
                        this.Log("-> Terminlöschung in Outlook");
                        this.CKIDsOLIDsDeleted.Add(ckEvent.id, olGlobalAppointmentId);
                        counterEventsOLDeleted++;
                        // Update Outlook-Info
                        string additionalParameters = "event_id=" + ckEvent.id + "&outlook_id=" + olGlobalAppointmentId + "&action=DELETE";
                        // The server records the deletion with action DELETE and the current time
                        // as the last sync time.
                        additionalParameters += "&outlook_last_entry_time=" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        CKRequest.Send("UpdateOutlookID", additionalParameters, null);
                    }
                    else
                    {
                        Log("-> Terminlöschung manuell übergangen!");
                    }
                }
                else if (WriteCKEventToOL(ref ckEvent, ref olEvent))
                {
                    // Only a successful write records the pair in both maps and counts it; a
                    // failed write still returns "CONTINUE".
                    this.Log("-> Termineintrag in Outlook");
                    this.CKIDsOLIDsProcessed.TryAdd(ckEvent.id, olEvent.GlobalAppointmentID);
                    this.CKIDsOLIDsProcessedReally.TryAdd(ckEvent.id, olEvent.GlobalAppointmentID);
                    counterEventsOLWritten++;
                }

                return "CONTINUE"; // to next event
            }
            else if (nextProcessCommand == "OLtoCK" || (nextProcessCommand == "AUTO" && curDirection == "OLtoCK"))
            {
                // Check if valid settings for OL -> CK before writing
                string curDetailSettingsForOLtoCKMessage = this.CheckGetOLtoCKDetailEinstellungenMessage();
                // A non-empty message lists the OL to CK detail choices still missing.
                if (!isEmpty(curDetailSettingsForOLtoCKMessage))
                {
                    MessageBox.Show(curDetailSettingsForOLtoCKMessage, "ACHTUNG", MessageBoxButtons.OK);
                    if (!this.rbAlleEinzelnBestaetigen.Checked) // endless loop if not
                    {
                        await Task.Delay(2000); // slow down a bit
                    }
                    return "RETRY_SAME"; // try again, no continue else endless loop
                }
                // Same bookkeeping as the other direction: maps and counter change only after a
                // successful write.
                if (WriteOLEventToCK(ref ckEvent, ref olEvent))
                {
                    this.Log("-> Termineintrag in CKalender");
                    this.CKIDsOLIDsProcessed.TryAdd(ckEvent.id, olEvent.GlobalAppointmentID);
                    this.CKIDsOLIDsProcessedReally.TryAdd(ckEvent.id, olEvent.GlobalAppointmentID);
                    counterEventsCKWritten++;
                }

                return "CONTINUE"; // to next event
            }
            else if (nextProcessCommand == "Uebergehen")
            {
                Log("-> Manuell übergangen!");
                return "CONTINUE"; // to next event
            }
            else if (nextProcessCommand == "Abbrechen" || nextProcessCommand == "Stop")
            {
                Log("-> Manuell abgebrochen!");
                return "BREAK"; // Schleife abbrechen
            }
            // Reached only when nextProcessCommand holds none of the handled values, which ends
            // the sync with an exception.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Copies a CK single event or series master onto an Outlook appointment, saves it and
        /// reports the item's GlobalAppointmentID and modification time with "UpdateOutlookID".
        /// Returns false for null input, an unknown cycle or a declined 5th-weekday series, and
        /// true once saved. olEvent is passed by ref because a recurring item is swapped for a new
        /// one, so the caller then holds the new item.
        /// </summary>
        private Boolean WriteCKEventToOL(ref CKEvent ckEvent, ref Microsoft.Office.Interop.Outlook.AppointmentItem olEvent)
        {
            if (ckEvent == null || olEvent == null) return false;
            Cursor.Current = Cursors.WaitCursor;
            // A recurring item is replaced by a new plain appointment, so the recurrence is
            // rebuilt from the CKalender data alone. Old Outlook exceptions are dropped. The old
            // item is deleted only right before the new one is saved, and its ID goes into the
            // deleted map so the OL to CK pass skips it.
            Microsoft.Office.Interop.Outlook.AppointmentItem? olRecurringEventToDelete = null;
            if (olEvent.IsRecurring)
            {
                olRecurringEventToDelete = olEvent;
                olEvent = Program.myCurrentSelectedOutlookCalendarFolder.Items.Add(Microsoft.Office.Interop.Outlook.OlItemType.olAppointmentItem);
            }
            olEvent.Subject = ckEvent.title;
            // from_date_time must parse; a failure throws out of this method.
            olEvent.Start = DateTime.Parse(ckEvent.from_date_time);
            // First of three end cases: a one-day event with only an end time ends on from_date at
            // until_time plus ":59", so "18:00" becomes 18:00:59.
            if (isEmpty(ckEvent.until_date) && !isEmpty(ckEvent.until_time))
            {
                string endDateTimeString = ckEvent.from_date + " " + ckEvent.until_time + ":59";
                olEvent.End = DateTime.Parse(endDateTimeString);
            }
            else if (ckEvent.event_type == "CycleMaster" && !isEmpty(ckEvent.until_date))
            {
                // For a series master the end goes on the first occurrence's day, while until_date
                // becomes the pattern end below; without until_time the occurrence ends at
                // 23:59:59.
                string endDateTimeString = ckEvent.from_date;
                if (!isEmpty(ckEvent.until_time))
                {
                    endDateTimeString += " " + ckEvent.until_time + ":59";
                }
                else
                {
                    endDateTimeString += " 23:59:59";
                }
                olEvent.End = DateTime.Parse(endDateTimeString);
            }
            else
            {
                try
                {
                    olEvent.End = DateTime.Parse(ckEvent.until_date_time); // endes with end of day
                }
                catch
                {
                    // nothing, endet at "start" (due to missing infos to day end)
                    // = if empty or not convertable...
                }
            }
            // An event with neither a start nor an end time becomes an all-day appointment.
            olEvent.AllDayEvent = isEmpty(ckEvent.from_time) && isEmpty(ckEvent.until_time);
            // An empty until_date_time means a series without end, so PatternEndDate is left unset
            // further down.
            Boolean bIsEndlessCycle = isEmpty(ckEvent.until_date_time);
            // The body holds text, note, responsible, time_text and custom fields in the layout
            // fillCKEventFromOLBody reads back.
            olEvent.Body = getOLBodyFromCKEvent(ckEvent);
            // "fix" shows as busy and every other plan_state as tentative;
            // SetOLtoCKDetailEinstellungenByOLEvent maps busy back to Fix.
            if (ckEvent.plan_state == "fix")
            {
                olEvent.BusyStatus = Microsoft.Office.Interop.Outlook.OlBusyStatus.olBusy;
            }
            else
            {
                olEvent.BusyStatus = Microsoft.Office.Interop.Outlook.OlBusyStatus.olTentative;
            }
            olEvent.Location = ckEvent.place;
            // group_titles_ssv holds the group titles separated by ';', the separator LoadOLEvents
            // and getGroupIDsFromOLEventCategories split on.
            olEvent.Categories = ckEvent.group_titles_ssv;
            foreach (string category in ckEvent.group_titles_ssv.Split(';'))
            {
                // skip if Categories exist already
                if (lbOLCategories.Items.Contains(category)) continue;
                try
                {
                    // Each title is registered as a category in the namespace; any failure here is
                    // ignored so the write goes on.
                    Program.myMapiNamespace.Categories.Add(category, Type.Missing, Type.Missing);
                }
                catch
                {
                    // nothing
                }
            }
            // These three user properties carry the CK id, background color and mapping, which the
            // other direction reads back through GetUserProperty.
            olEvent.UserProperties.Add("ckEventID", Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText, Type.Missing, Type.Missing);
            olEvent.UserProperties.Add("ckEventBackgroundColor", Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText, Type.Missing, Type.Missing);
            olEvent.UserProperties.Add("ckEventMapping", Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText, Type.Missing, Type.Missing);
            olEvent.UserProperties["ckEventID"].Value = ckEvent.id;
            olEvent.UserProperties["ckEventBackgroundColor"].Value = ckEvent.background_color;
            olEvent.UserProperties["ckEventMapping"].Value = ckEvent.mapping;
            // Clearing first leaves only the cycle built below from the CK data in the pattern.
            olEvent.ClearRecurrencePattern();
            Boolean bCycleFormatOlOK = true;
            if (ckEvent.event_type == "CycleMaster")
            {
                Microsoft.Office.Interop.Outlook.RecurrencePattern rp = olEvent.GetRecurrencePattern();
                switch (ckEvent.cycle)
                {
                    // daily, weekly and monthly copy cycle_interval as the Outlook interval;
                    // "dailyWeekday" becomes a weekly pattern every week on the days in
                    // cycle_detail, so "1,3,5" gives Monday, Wednesday and Friday.
                    case "daily":
                        rp.RecurrenceType = Microsoft.Office.Interop.Outlook.OlRecurrenceType.olRecursDaily;
                        rp.Interval = Int32.Parse(ckEvent.cycle_interval);
                        break;
                    case "dailyWeekday":
                        rp.RecurrenceType = Microsoft.Office.Interop.Outlook.OlRecurrenceType.olRecursWeekly;
                        rp.Interval = 1;
                        rp.DayOfWeekMask = getOutlookWeekdays(ckEvent.cycle_detail);
                        break;
                    case "weekly":
                        rp.RecurrenceType = Microsoft.Office.Interop.Outlook.OlRecurrenceType.olRecursWeekly;
                        rp.Interval = Int32.Parse(ckEvent.cycle_interval);
                        break;
                    case "monthly":
                        rp.RecurrenceType = Microsoft.Office.Interop.Outlook.OlRecurrenceType.olRecursMonthly;
                        rp.Interval = Int32.Parse(ckEvent.cycle_interval);
                        break;
                    case "monthlyWeekday":
                        // cycle_interval names which weekday of the month; Outlook uses Instance 5
                        // for the last one, so "last" maps to 5.
                        rp.RecurrenceType = Microsoft.Office.Interop.Outlook.OlRecurrenceType.olRecursMonthNth;
                        rp.Interval = 1;
                        if (ckEvent.cycle_interval == "last")
                        {
                            rp.Instance = 5;
                        }
                        else if (ckEvent.cycle_interval == "5")
                        {
                            // The weekday name comes from the current culture and is used only in
                            // the question text.
                            string dayName = DateTime.Parse(ckEvent.from_date_time).ToString("dddd");
                            if (MessageBox.Show("ACHTUNG: MS-Outlook kennt leider keine Termine am '5.' " + dayName + " des Monats!\n\nDarf dieser Termin stattdessen auf den 'LETZTEN' " + dayName + " des Monats gelegt werden?", "ACHTUNG", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                rp.Instance = 5;
                            }
                            else
                            {
                                Log("-> Manuell übergangen, da 5. vorkommen des Monats in Outlook nicht möglich!");
                                // The event is skipped and the item stays unsaved.
                                return false; // do not support 5th of month for outlook - overtake manually!
                            }
                        }
                        else
                        {
                            rp.Instance = Int32.Parse(ckEvent.cycle_interval);
                        }
                        break;
                    case "yearly":
                        rp.RecurrenceType = Microsoft.Office.Interop.Outlook.OlRecurrenceType.olRecursYearly;
                        rp.Interval = Int32.Parse(ckEvent.cycle_interval);
                        // wg. franz. Umstellung Errors when not setting daymonth below
                        rp.DayOfMonth = olEvent.Start.Day;
                        rp.MonthOfYear = olEvent.Start.Month;
                        break;
                    case "once":
                        // not possible for master event
                        break;
                    default:
                        // Any other cycle name cannot be expressed in Outlook and fails the write
                        // below.
                        bCycleFormatOlOK = false;
                        break;
                }
                if (bCycleFormatOlOK)
                {
                    // The series range runs from from_date to until_date, or stays open for an
                    // endless cycle.
                    rp.PatternStartDate = DateTime.Parse(ckEvent.from_date);
                    if (!bIsEndlessCycle)
                    {
                        rp.PatternEndDate = DateTime.Parse(ckEvent.until_date);
                    }
                }
                else
                {
                    Log("Zyklusart kann nicht in Outlook-Format konvertiert werden!");
                    MessageBox.Show("Zyklusart kann nicht in Outlook-Format konvertiert werden!", "Achtung", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    olEvent.ClearRecurrencePattern();
                    Cursor.Current = Cursors.Default;
                    return false;
                }
            }
            if (olRecurringEventToDelete != null)
            {
                this.CKIDsOLIDsDeleted.Add(ckEvent.id, olRecurringEventToDelete.GlobalAppointmentID);
                olRecurringEventToDelete.Delete();
            }
            // Save gives a new item its GlobalAppointmentID, which is then reported to the server.
            olEvent.Save();
            // Update Outlook-Info
            string additionalParameters = "event_id=" + ckEvent.id + "&outlook_id=" + olEvent.GlobalAppointmentID + "&action=EDIT";
            // The stored last-sync time is the saved item's own modification time cut to seconds,
            // so on the next run the Outlook side counts as unchanged until it is edited again.
            additionalParameters += "&outlook_last_entry_time=" + getLastModificationTimeEventOrExceptions(ref olEvent).ToString("yyyy-MM-dd HH:mm:ss");
            CKRequest.Send("UpdateOutlookID", additionalParameters, null);
            Cursor.Current = Cursors.Default;
            return true;
        }

        /// <summary>
        /// Fills ckEvent from the appointment and sends it with "WriteCKEvent"; the JSON answer is
        /// the CK id as a string. Returns false only when this first write fails; the results of
        /// the later writes are not checked.
        /// </summary>
        private Boolean WriteOLEventToCK(ref CKEvent ckEvent, ref Microsoft.Office.Interop.Outlook.AppointmentItem olEvent)
        {
            Cursor.Current = Cursors.WaitCursor;
            fillCKEventDataByOLEventData(ref ckEvent, ref olEvent);
            CKResponse writeEventResponse = CKRequest.Send("WriteCKEvent", "", ckEvent);
            if (writeEventResponse.isOK())
            {
                // get new or old ckEventID
                string ckEventID = System.Text.Json.JsonSerializer.Deserialize<string>(writeEventResponse.JSON);
                // A different id means a new CK record; the id is stored in the ckEventID user
                // property and the item saved, so the next run finds the pair.
                if (ckEvent.id != ckEventID)
                {
                    // Update Outlook-Info for new record
                    olEvent.UserProperties.Add("ckEventID", Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText, Type.Missing, Type.Missing);
                    olEvent.UserProperties["ckEventID"].Value = ckEventID;
                    olEvent.Save();
                    // re-save CKalender record with updated_at after Outlook-Info setting
                    ckEvent.id = ckEventID;
                    // Saving changed the appointment's modification time, so the record is sent
                    // again with updated_at equal to that new time and both sides carry the same
                    // time.
                    ckEvent.updated_at = this.getLastModificationTimeEventOrExceptions(ref olEvent).ToString("yyyy-MM-dd HH:mm:ss");
                    CKRequest.Send("WriteCKEvent", "", ckEvent);
                }

                // process exceptions for cyclic events ...
                if (olEvent.IsRecurring)
                {
                    // The master's id is kept here because ckEvent.id is overwritten for each
                    // deleted occurrence below.
                    var eventMasterEventID = ckEvent.id;
                    Microsoft.Office.Interop.Outlook.RecurrencePattern rp = olEvent.GetRecurrencePattern();
                    foreach (Microsoft.Office.Interop.Outlook.Exception exception in rp.Exceptions)
                    {
                        // A deleted occurrence becomes a "CycleException" record at the
                        // occurrence's original start; it reuses the master's ckEvent object, so
                        // its other fields are the master's.
                        if (exception.Deleted)
                        {
                            ckEvent.event_type = "CycleException";
                            ckEvent.from_date = exception.OriginalDate.ToString("yyyy-MM-dd");
                            ckEvent.from_date_time = exception.OriginalDate.ToString("yyyy-MM-dd HH:mm:ss");
                            ckEvent.event_id = eventMasterEventID;
                            ckEvent.id = ""; // new record - so dismiss old id
                            CKRequest.Send("WriteCKEvent", "", ckEvent);
                        }
                        else
                        {
                            // A changed occurrence becomes a separate "CycleVariant" record filled
                            // from the occurrence's own appointment item.
                            CKEvent ckEventCycleVariant = new CKEvent();
                            Microsoft.Office.Interop.Outlook.AppointmentItem exOlEvent = exception.AppointmentItem;
                            fillCKEventDataByOLEventData(ref ckEventCycleVariant, ref exOlEvent, true);
                            ckEventCycleVariant.event_type = "CycleVariant";
                            ckEventCycleVariant.event_id = eventMasterEventID;
                            ckEventCycleVariant.id = ""; // new record - so dismiss old id
                            CKRequest.Send("WriteCKEvent", "", ckEventCycleVariant);
                        }
                    }
                }
                Cursor.Current = Cursors.Default;
                return true;
            }
            Cursor.Current = Cursors.Default;
            return false;
        }

        /// <summary>
        /// Fills ckEvent from an appointment and the current OL to CK detail controls, for singles
        /// and masters and, with bIsCycleVariant, for changed occurrences. Dates and times are
        /// written in the text forms the CK side uses: "yyyy-MM-dd", "HH:mm" and "yyyy-MM-dd
        /// HH:mm:ss".
        /// </summary>
        private void fillCKEventDataByOLEventData(ref CKEvent ckEvent, ref Microsoft.Office.Interop.Outlook.AppointmentItem olEvent, Boolean bIsCycleVariant = false)
        {
            ckEvent.title = olEvent.Subject;
            ckEvent.from_date = olEvent.Start.ToString("yyyy-MM-dd");
            if (olEvent.AllDayEvent)
            {
                ckEvent.from_time = "";
                ckEvent.from_date_time = olEvent.Start.ToString("yyyy-MM-dd 00:00:00");
                // Example: a one-day all-day appointment runs from day D 00:00 to D+1 00:00, so
                // until_date becomes D and until_date_time D 23:59:59.
                ckEvent.until_date = olEvent.End.AddDays(-1).ToString("yyyy-MM-dd"); // since CK & OL calculating different here!
                ckEvent.until_time = "";
                ckEvent.until_date_time = olEvent.End.AddSeconds(-1).ToString("yyyy-MM-dd HH:mm:ss"); // otherwise will be expanded to next day 0:00 when creating CKalender event
            }
            else
            {
                ckEvent.from_time = olEvent.Start.ToString("HH:mm");
                // Timed events keep minute precision; seconds are always written as 00.
                ckEvent.from_date_time = olEvent.Start.ToString("yyyy-MM-dd HH:mm:00");
                ckEvent.until_date = olEvent.End.ToString("yyyy-MM-dd");
                ckEvent.until_time = olEvent.End.ToString("HH:mm");
                ckEvent.until_date_time = olEvent.End.ToString("yyyy-MM-dd HH:mm:00");
            }
            // Text, note, responsible, time_text and custom fields are parsed from the body text.
            fillCKEventFromOLBody(olEvent.Body, ckEvent);
            ckEvent.place = olEvent.Location;
            // group_ids is rebuilt from the selected writable groups alone; groups the CK record
            // had before are not kept.
            ckEvent.group_ids = new List<string>().ToArray();
            for (int i = 0; i < lbWriteableGroupsWriteOLtoCK.SelectedItems.Count; i++)
            {
                KeyValuePair<string, string> writeableGroup = (KeyValuePair<string, string>)lbWriteableGroupsWriteOLtoCK.SelectedItems[i];
                ckEvent.group_ids = ckEvent.group_ids.Append(writeableGroup.Key).ToArray();
            }
            // Anything but Fix becomes "scheduled" and anything but public "internal"; on the
            // write path ProcessEvent has already required both choices.
            ckEvent.plan_state = this.rbFixOLtoCK.Checked ? "fix" : "scheduled";
            ckEvent.mapping = this.rbDisplayPublicOLtoCK.Checked ? "public" : "internal";
            // Place, note and responsible are always written with the "internal" mapping.
            ckEvent.mapping_place = "internal";
            ckEvent.mapping_note = "internal";
            ckEvent.mapping_responsible = "internal";
            // The background color comes back from the user property WriteCKEventToOL stored, or
            // "" when the property is missing.
            ckEvent.background_color = this.GetUserProperty("ckEventBackgroundColor", in olEvent);
            if (bIsCycleVariant)
            {
                ckEvent.event_type = "CycleVariant";
                ckEvent.cycle = "";
                ckEvent.cycle_interval = "";
                ckEvent.cycle_detail = "";
            }
            else if (olEvent.IsRecurring)
            {
                ckEvent.event_type = "CycleMaster";
                Microsoft.Office.Interop.Outlook.RecurrencePattern rp = olEvent.GetRecurrencePattern();
                switch (rp.RecurrenceType)
                {
                    case Microsoft.Office.Interop.Outlook.OlRecurrenceType.olRecursDaily:
                        ckEvent.cycle = "daily";
                        ckEvent.cycle_interval = "" + rp.Interval;
                        ckEvent.cycle_detail = "";
                        break;
                    case Microsoft.Office.Interop.Outlook.OlRecurrenceType.olRecursWeekly:
                        // A weekly pattern every week becomes "dailyWeekday" with its weekday
                        // list, e.g. Monday and Friday give "1,5"; longer intervals become
                        // "weekly" without weekdays, mirroring WriteCKEventToOL.
                        if (rp.Interval == 1)
                        {
                            ckEvent.cycle = "dailyWeekday";
                            ckEvent.cycle_interval = "1";
                            ckEvent.cycle_detail = getCKCycleDetailWeekdaysCSVString(rp.DayOfWeekMask);
                        }
                        else
                        {
                            ckEvent.cycle = "weekly";
                            ckEvent.cycle_interval = "" + rp.Interval;
                            ckEvent.cycle_detail = "";
                        }
                        break;
                    case Microsoft.Office.Interop.Outlook.OlRecurrenceType.olRecursMonthly:
                        ckEvent.cycle = "monthly";
                        ckEvent.cycle_interval = "" + rp.Interval;
                        ckEvent.cycle_detail = "" + rp.DayOfMonth; // Tag im Monat des ersten wiederholten Ereignis 1-31
                        break;
                    case Microsoft.Office.Interop.Outlook.OlRecurrenceType.olRecursMonthNth:
                        ckEvent.cycle = "monthlyWeekday";
                        // Instance is copied as a number, so a last-weekday pattern arrives as
                        // "5", not "last".
                        ckEvent.cycle_interval = "" + rp.Instance;
                        ckEvent.cycle_detail = ""; // not necessary in CK
                        break;
                    case Microsoft.Office.Interop.Outlook.OlRecurrenceType.olRecursYearly:
                        ckEvent.cycle = "yearly";
                        ckEvent.cycle_interval = "" + rp.Interval;
                        ckEvent.cycle_detail = ""; // not necessary in CK
                        break;
                    default:
                        // Other pattern types, such as olRecursYearNth, end the sync with an
                        // exception.
                        throw new NotSupportedException();
                }
                ckEvent.from_date = rp.PatternStartDate.ToString("yyyy-MM-dd");
                // For a series the dates come from the pattern, not from the first occurrence; the
                // time part stays the one set above (" 00:00:00" for all-day events).
                ckEvent.from_date_time = ckEvent.from_date + ckEvent.from_date_time.Substring(10);
                // A pattern ending at or after the fixed limit in this line counts as endless and
                // gets empty end fields.
                if (rp.PatternEndDate >= DateTime.Parse("2037-12-31 23:59:59"))
                {
                    ckEvent.until_date = "";
                    ckEvent.until_date_time = "";
                }
                else
                {
                    ckEvent.until_date = rp.PatternEndDate.ToString("yyyy-MM-dd");
                    // The time part of until_date_time is kept behind the new end date; "
                    // 18:00:00" stays " 18:00:00".
                    ckEvent.until_date_time = ckEvent.until_date + ckEvent.until_date_time.Substring(10);
                }
            }
            else
            {
                ckEvent.event_type = "Single";
                ckEvent.cycle = "once";
                ckEvent.cycle_interval = "";
                ckEvent.cycle_detail = "";
            }
            // The appointment's GlobalAppointmentID becomes the record's outlook_id, and the
            // record is marked as not deleted.
            ckEvent.outlook_id = olEvent.GlobalAppointmentID;
            ckEvent.deleted = "0";
            // updated_at takes Outlook's latest modification including occurrences, not the
            // current time, so both sides match after the write.
            ckEvent.updated_at = this.getLastModificationTimeEventOrExceptions(ref olEvent).ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// Applies one CK variant or exception to the occurrence of the Outlook master that starts
        /// at from_date_time. An exception deletes that occurrence; a variant edits and saves it.
        /// Both report the master's GlobalAppointmentID and the current time with
        /// "UpdateOutlookID". Returns false only when a variant's occurrence cannot be found or for
        /// another event_type.
        /// </summary>
        private Boolean ProcessCKCycleVariantOrExceptionToOL(CKEvent ckVariantEvent, Microsoft.Office.Interop.Outlook.AppointmentItem olMasterEvent)
        {
            Microsoft.Office.Interop.Outlook.RecurrencePattern rp = olMasterEvent.GetRecurrencePattern();
            Microsoft.Office.Interop.Outlook.AppointmentItem exOlEvent = null;
            if (ckVariantEvent.event_type == "CycleException")
            {
                try
                {
                    // GetOccurrence needs the exact start of an occurrence; when none matches it
                    // throws, and the empty catch treats the exception as already applied.
                    exOlEvent = rp.GetOccurrence(DateTime.Parse(ckVariantEvent.from_date_time));
                    exOlEvent.Delete();
                    Log("->Terminvarianten-Ausnahmeeintrag in Outlook");
                    counterEventsOLWritten++;
                    // Update Outlook-Info
                    string additionalParameters = "event_id=" + ckVariantEvent.id + "&outlook_id=" + olMasterEvent.GlobalAppointmentID + "&action=EDIT";
                    additionalParameters += "&outlook_last_entry_time=" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); // do not consider exOlEvent update time? - as read only
                    CKRequest.Send("UpdateOutlookID", additionalParameters, null);
                }
                catch
                {
                    // do not exist!
                }
                // true is returned even when no occurrence was found to delete.
                return true;
            }
            else if (ckVariantEvent.event_type == "CycleVariant")
            {
                try
                {
                    // VORSICHT: THIS DATE will be generated by Outlook automatically and depends on the CYCLE settings above
                    //              frequently order will be change - Monday -> Thursday, Every 2. day -> Every 2. weekday, ...
                    //           so ischeck by exception before...
                    exOlEvent = rp.GetOccurrence(DateTime.Parse(ckVariantEvent.from_date_time));
                }
                catch (Exception)
                {
                    Log("-> Ausnahmeeintrag fehlgeschlagen!");
                    MessageBox.Show("Achtung: Ausnahme konnte nicht eingetragen werden!", "Achtung", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                exOlEvent.Subject = ckVariantEvent.title;
                exOlEvent.Start = DateTime.Parse(ckVariantEvent.from_date_time);
                try
                {
                    exOlEvent.End = DateTime.Parse(ckVariantEvent.until_date_time); // endes with end of day
                }
                catch
                {
                    // nothing, endes at end (in case of CKalender never seen)
                }
                exOlEvent.AllDayEvent = isEmpty(ckVariantEvent.from_time) && isEmpty(ckVariantEvent.until_time);
                // The body is the variant's text alone, unlike masters, whose body comes from
                // getOLBodyFromCKEvent.
                exOlEvent.Body = ckVariantEvent.text;
                if (ckVariantEvent.plan_state == "fix")
                {
                    exOlEvent.BusyStatus = Microsoft.Office.Interop.Outlook.OlBusyStatus.olBusy;
                }
                else
                {
                    exOlEvent.BusyStatus = Microsoft.Office.Interop.Outlook.OlBusyStatus.olTentative;
                }
                exOlEvent.Location = ckVariantEvent.place;
                // Saving the changed occurrence stores it as an exception of the Outlook series.
                exOlEvent.Save();
                Log("->Terminvarianten-Eintrag in Outlook");
                counterEventsOLWritten++;
                // Update Outlook-Info
                string additionalParameters = "event_id=" + ckVariantEvent.id + "&outlook_id=" + olMasterEvent.GlobalAppointmentID + "&action=EDIT";
                additionalParameters += "&outlook_last_entry_time=" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); // do not consider exOlEvent update time? - as read only
                CKRequest.Send("UpdateOutlookID", additionalParameters, null);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Presets the OL to CK detail controls from one appointment unless "use these settings for
        /// all" is checked. Groups come from the categories mapped to CK group ids, status from
        /// BusyStatus, display from the ckEventMapping property.
        /// </summary>
        private void SetOLtoCKDetailEinstellungenByOLEvent(ref Microsoft.Office.Interop.Outlook.AppointmentItem olEvent)
        {
            if (cbOLtoCKUseWriteSettingsForAll.Checked)
            {
                // settings are valid for all olEvents, so do not change them
            }
            else
            {
                // All choices are cleared first so nothing carries over from the previous
                // appointment.
                lbWriteableGroupsWriteOLtoCK.ClearSelected();
                rbFixOLtoCK.Checked = false;
                rbPlanningOLtoCK.Checked = false;
                this.rbDisplayPublicOLtoCK.Checked = false;
                this.rbDisplayInternalOLtoCK.Checked = false;
                List<string> olEventGroupIDs = this.getGroupIDsFromOLEventCategories(ref olEvent);
                if (olEventGroupIDs != null)
                {
                    foreach (string groupIdString in olEventGroupIDs)
                    {
                        // Groups from categories that are not in the writable list stay
                        // unselected.
                        for (int i = 0; i < lbWriteableGroupsWriteOLtoCK.Items.Count; i++)
                        {
                            KeyValuePair<string, string> writeableGroup = (KeyValuePair<string, string>)lbWriteableGroupsWriteOLtoCK.Items[i];
                            if (writeableGroup.Key == groupIdString)
                            {
                                lbWriteableGroupsWriteOLtoCK.SetSelected(i, true);
                                break;
                            }
                        }
                    }
                }
                if (olEvent.BusyStatus == Microsoft.Office.Interop.Outlook.OlBusyStatus.olBusy)
                {
                    rbFixOLtoCK.Checked = true;
                }
                else
                {
                    rbPlanningOLtoCK.Checked = true;
                }
                // Only "public" sets a display choice; otherwise both display buttons stay
                // unchecked and CheckGetOLtoCKDetailEinstellungenMessage asks for a choice before
                // writing.
                if (GetUserProperty("ckEventMapping", in olEvent) == "public")
                {
                    rbDisplayInternalOLtoCK.Checked = false;
                    rbDisplayPublicOLtoCK.Checked = true;
                }
            }
        }

        /// <summary>
        /// Returns one German line per missing detail choice, each followed by a blank line; an
        /// empty result means groups, status and display are all set.
        /// </summary>
        private String CheckGetOLtoCKDetailEinstellungenMessage()
        {
            String message = "";
            // check groups
            if (lbWriteableGroupsWriteOLtoCK.SelectedItems.Count < 1)
            {
                message += "Bitte wählen Sie mindestens eine CKalender-seitige Gruppen-Zuordnung aus!" + System.Environment.NewLine + System.Environment.NewLine;
            }
            if (!rbPlanningOLtoCK.Checked && !rbFixOLtoCK.Checked)
            {
                message += "Bitte wählen Sie einen CKalender-seitigen Eintrag für Status 'Planung' / 'Fix' aus!" + System.Environment.NewLine + System.Environment.NewLine;
            }
            if (!this.rbDisplayInternalOLtoCK.Checked && !this.rbDisplayPublicOLtoCK.Checked)
            {
                message += "Bitte wählen Sie einen CKalender-seitige Eintrag für Anzeige 'intern' / 'öffentlich' aus!" + System.Environment.NewLine + System.Environment.NewLine;
            }
            return message;
        }

        /// <summary>
        /// Shows the CK event in the left read-only pane: type, "GELÖSCHT" in bold when deleted,
        /// time range, bold title, then optional place, responsible, text and note (each cut to 50
        /// characters) and the last edit data.
        /// </summary>
        private void DisplayCKEvent(CKEvent ckEvent)
        {
            rtbCK.Clear();
            rtbCK.AppendText(getEventtypDeutsch(ckEvent));
            if (ckEvent.deleted == "1")
            {
                // SelectionFont set at the end of the text applies to what is appended next, so
                // bold is switched on and back off around the inserted words.
                rtbCK.SelectionFont = new Font(rtbCK.Font, FontStyle.Bold);
                rtbCK.AppendText(" GELÖSCHT");
                rtbCK.SelectionFont = new Font(rtbCK.Font, FontStyle.Regular);
            }
            rtbCK.AppendText(":" + System.Environment.NewLine);
            rtbCK.AppendText(getTimeStringCK(ckEvent));
            rtbCK.AppendText(":" + System.Environment.NewLine);
            rtbCK.SelectionFont = new Font(rtbCK.Font, System.Drawing.FontStyle.Bold);
            rtbCK.AppendText(ckEvent.title + System.Environment.NewLine);
            rtbCK.SelectionFont = new Font(rtbCK.Font, System.Drawing.FontStyle.Regular);
            if (!isEmpty(ckEvent.place))
            {
                rtbCK.AppendText("Ort: " + ckEvent.place + System.Environment.NewLine);
            }
            if (!isEmpty(ckEvent.responsible))
            {
                rtbCK.AppendText("Verantwortlich: " + shortenText(ckEvent.responsible, 50) + System.Environment.NewLine);
            }
            if (!isEmpty(ckEvent.text))
            {
                rtbCK.AppendText("Text: " + shortenText(ckEvent.text, 50) + System.Environment.NewLine);
            }
            if (!isEmpty(ckEvent.note))
            {
                rtbCK.AppendText("Notiz: " + shortenText(ckEvent.note, 50) + System.Environment.NewLine);
            }
            rtbCK.AppendText(System.Environment.NewLine);
            if (!isEmpty(ckEvent.updated_at))
            {
                // updated_at "yyyy-MM-dd HH:mm:ss" is shown as "dd.MM.yyyy, HH:mm:ss" through
                // makeDateD.
                rtbCK.AppendText("Zuletzt bearbeitet: " + makeDateD(ckEvent.updated_at, ",") + System.Environment.NewLine);
            }
            if (!isEmpty(ckEvent.last_edit_user))
            {
                rtbCK.AppendText("Zuletzt bearbeitet von: " + ckEvent.last_edit_user + System.Environment.NewLine);
            }
        }

        /// <summary>
        /// Shows the appointment in the right pane in the same layout, parsing its body into a
        /// scratch CKEvent to get responsible, text and note. The last call sets the detail
        /// controls from this appointment, so displaying it also prepares the settings a following
        /// OL to CK write uses.
        /// </summary>
        private void DisplayOLEvent(Microsoft.Office.Interop.Outlook.AppointmentItem olEvent)
        {
            rtbOL.Clear();

            CKEvent ckEvent = new CKEvent();
            fillCKEventFromOLBody(olEvent.Body, ckEvent);

            string eventDeutsch = this.getEventtypDeutsch(olEvent);
            rtbOL.AppendText(eventDeutsch + ":" + System.Environment.NewLine);
            rtbOL.AppendText(getTimeStringOL(olEvent));
            rtbOL.AppendText(":" + System.Environment.NewLine);

            rtbOL.SelectionFont = new Font(rtbOL.Font, System.Drawing.FontStyle.Bold);
            rtbOL.AppendText(olEvent.Subject + System.Environment.NewLine);
            rtbOL.SelectionFont = new Font(rtbOL.Font, System.Drawing.FontStyle.Regular);

            if (!isEmpty(olEvent.Location))
            {
                rtbOL.AppendText("Ort: " + olEvent.Location + System.Environment.NewLine);
            }
            if (!isEmpty(ckEvent.responsible))
            {
                rtbOL.AppendText("Verantwortlich: " + shortenText(ckEvent.responsible, 50) + System.Environment.NewLine);
            }
            if (!isEmpty(ckEvent.text))
            {
                rtbOL.AppendText("Text: " + shortenText(ckEvent.text, 50) + System.Environment.NewLine);
            }
            if (!isEmpty(ckEvent.note))
            {
                rtbOL.AppendText("Notiz: " + shortenText(ckEvent.note, 50) + System.Environment.NewLine);
            }
            rtbOL.AppendText(System.Environment.NewLine);
            rtbOL.AppendText("Zuletzt bearbeitet: " + this.getLastModificationTimeEventOrExceptions(ref olEvent).ToString("dd.MM.yyyy HH:mm:ss") + System.Environment.NewLine);

            this.SetOLtoCKDetailEinstellungenByOLEvent(ref olEvent);
        }


        /// <summary>
        /// Latest modification time of an appointment and its changed occurrences, cut to whole
        /// seconds; a null item gives DateTime.MinValue.
        /// </summary>
        private DateTime getLastModificationTimeEventOrExceptions(ref Microsoft.Office.Interop.Outlook.AppointmentItem olEvent)
        {
            if (olEvent == null) return DateTime.MinValue;
            DateTime maxDateTime = olEvent.LastModificationTime;
            // compare with exceptions of cyclic events if main event is not modified
            if (olEvent.IsRecurring)
            {
                foreach (Microsoft.Office.Interop.Outlook.Exception exception in olEvent.GetRecurrencePattern().Exceptions)
                {
                    // Deleted occurrences have no item to read and are skipped.
                    if (exception.Deleted) continue;
                    if (exception.AppointmentItem.LastModificationTime > maxDateTime)
                    {
                        maxDateTime = exception.AppointmentItem.LastModificationTime;
                    }
                }
            }
            // Times are stored and compared as "yyyy-MM-dd HH:mm:ss"; without the cut,
            // milliseconds would make a time read back from CK look older than the same Outlook
            // time.
            return TrimMilliseconds(maxDateTime);
        }

        /// <summary>
        /// The server returns CK id to stored Outlook id; where that id still opens an item by
        /// entry id, the item's GlobalAppointmentID is written back with "UpdateOutlookID". Ids
        /// that open no item are left unchanged.
        /// </summary>
        private void GetAndConvertOldEntryIDsToGlobalAppointmentIDs()
        {
            Cursor.Current = Cursors.WaitCursor;
            CKResponse response = CKRequest.Send("LoadAllEventIDsOldOutlookEntryIDs", "", null);
            if (!response.isOK()) return;
            string jsonString = response.JSON;
            // An empty JSON array cannot be read as a dictionary, so it ends the method here.
            if (jsonString == "[]")
            {
                return;
            }
            var jsonDictionary = System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(jsonString);
            foreach (KeyValuePair<string, string> pair in jsonDictionary)
            {
                string ckEventID = pair.Key;
                string olEventOldEntryID = pair.Value;
                Microsoft.Office.Interop.Outlook.AppointmentItem olEvent = getOLEventInOutlookByOldEntryID(olEventOldEntryID);
                if (olEvent != null)
                {
                    if (olEvent.GlobalAppointmentID != olEventOldEntryID)
                    {
                        CKRequest.Send("UpdateOutlookID", "event_id=" + ckEventID + "&outlook_id=" + olEvent.GlobalAppointmentID, null);
                    }
                }
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Resolves an entry id across the whole Outlook session; any failure gives null.
        /// </summary>
        private Microsoft.Office.Interop.Outlook.AppointmentItem getOLEventInOutlookByOldEntryID(string oldOutlookEntryID)
        {
            Microsoft.Office.Interop.Outlook.AppointmentItem findItem = null;
            // Use Try-Catch to intercept error when item does not exist
            try
            {
                findItem = Program.myOutlook.Session.GetItemFromID(oldOutlookEntryID);
            }
            catch
            {
                findItem = null;
            }
            return findItem;
        }

        /// <summary>
        /// Linear scan of the selected calendar folder for a matching GlobalAppointmentID; null
        /// when none matches. Each call walks the folder from the start.
        /// </summary>
        private Microsoft.Office.Interop.Outlook.AppointmentItem getOLEventInOutlookByGlobalAppointmentID(string globalAppointmentID)
        {
            Microsoft.Office.Interop.Outlook.AppointmentItem findEvent = null;
            foreach (Microsoft.Office.Interop.Outlook.AppointmentItem ai in Program.myCurrentSelectedOutlookCalendarFolder.Items)
            {
                if (ai.GlobalAppointmentID == globalAppointmentID)
                {
                    findEvent = ai;
                    break;
                }
            }
            return findEvent;
        }

        /// <summary>
        /// Same search in the namespace's default Deleted Items folder; DoSync uses it to tell
        /// appointments deleted in Outlook from ones that are just missing.
        /// </summary>
        private Microsoft.Office.Interop.Outlook.AppointmentItem getOLEventInOutlookDeletedItemsByGlobalAppointmentID(string globalAppointmentID)
        {
            Microsoft.Office.Interop.Outlook.AppointmentItem findEvent = null;
            Microsoft.Office.Interop.Outlook.MAPIFolder deletedItemsfolder = Program.myMapiNamespace.GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderDeletedItems);
            foreach (Microsoft.Office.Interop.Outlook.AppointmentItem ai in deletedItemsfolder.Items)
            {
                if (ai.GlobalAppointmentID == globalAppointmentID)
                {
                    findEvent = ai;
                    break;
                }
            }
            return findEvent;
        }

        /// <summary>
        /// Builds the appointment body: text and a blank line, a "Notiz: " line and a blank line,
        /// "Verantwortlich: " and "Zeitzusatz: " lines, then one line per custom field as "title:
        /// content [öffentlich]" or "[intern]". fillCKEventFromOLBody parses this layout back, so
        /// both must change together.
        /// </summary>
        private string getOLBodyFromCKEvent(CKEvent ckEvent)
        {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            if (!isEmpty(ckEvent.text))
            {
                stringBuilder.AppendLine(ckEvent.text);
                stringBuilder.AppendLine();
            }
            if (!isEmpty(ckEvent.note))
            {
                stringBuilder.Append("Notiz: ").AppendLine(ckEvent.note);
                stringBuilder.AppendLine();
            }
            if (!isEmpty(ckEvent.responsible))
            {
                stringBuilder.Append("Verantwortlich: ").AppendLine(ckEvent.responsible);
            }
            if (!isEmpty(ckEvent.time_text))
            {
                stringBuilder.Append("Zeitzusatz: ").AppendLine(ckEvent.time_text);
            }
            if (ckEvent.event_fields != null)
            {
                foreach (CKEventField efField in ckEvent.event_fields)
                {
                    stringBuilder.Append(efField.title).Append(": ").Append(efField.content);
                    stringBuilder.Append(" [");
                    // Any mapping other than "public" is written as "intern".
                    if (efField.mapping == "public")
                    {
                        stringBuilder.Append("öffentlich");
                    }
                    else
                    {
                        stringBuilder.Append("intern");
                    }
                    stringBuilder.AppendLine("]");
                }
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Parses a body in the getOLBodyFromCKEvent layout back into text, note, responsible,
        /// time_text and event_fields; a null body clears them all.
        /// </summary>
        private void fillCKEventFromOLBody(string sOLBody, CKEvent ckEvent)
        {
            if (sOLBody == null)
            {
                ckEvent.text = "";
                ckEvent.note = "";
                ckEvent.responsible = "";
                ckEvent.time_text = "";
                ckEvent.event_fields = null;
                return;
            }

            // Trimming drops leading blank lines, which would otherwise leave text empty.
            sOLBody = sOLBody.Trim();

            // text is everything before the first blank line, where a line holding one space also
            // counts as blank: "Probe\r\n\r\nNotiz: Saal" gives "Probe". Without either, the whole
            // body is text.
            ckEvent.text = MainForm.getStringTill(sOLBody, Environment.NewLine + Environment.NewLine,
                Environment.NewLine + " " + Environment.NewLine);
            // Each prefixed value runs from its first occurrence to the line end, or to the body
            // end on the last line; an absent prefix gives "".
            ckEvent.note = MainForm.getStringBetween(sOLBody, "Notiz: ", Environment.NewLine);
            ckEvent.responsible = MainForm.getStringBetween(sOLBody, "Verantwortlich: ", Environment.NewLine);
            ckEvent.time_text = MainForm.getStringBetween(sOLBody, "Zeitzusatz: ", Environment.NewLine);
            // An event without text starts its body with a prefixed line or a custom field.
            string sFirstLine = sOLBody.Split(Environment.NewLine)[0];
            // A first line that is itself a prefixed value or a field line means the body had no
            // free text, so text is cleared.
            if (sFirstLine.StartsWith("Notiz: ") || sFirstLine.StartsWith("Verantwortlich: ") || sFirstLine.StartsWith("Zeitzusatz: ")
                || sFirstLine.EndsWith(" [öffentlich]") || sFirstLine.EndsWith(" [intern]"))
            {
                ckEvent.text = "";
            }

            // custom event fields
            List<CKEventField> ckEventFieldList = new List<CKEventField>();
            foreach (string sLine in sOLBody.Split(Environment.NewLine))
            {
                // Lines ending in the marker, with or without one trailing space, are fields; the
                // title is before the first ": " and the content after it. "Raum: 12 [intern]"
                // gives title "Raum", content "12", mapping "internal". Marker lines without ": "
                // are ignored.
                if (sLine.EndsWith(" [öffentlich] ") || sLine.EndsWith(" [öffentlich]"))
                {
                    int iFrontPos = sLine.IndexOf(" [öffentlich]");
                    string sTitleAndContent = sLine.Substring(0, iFrontPos);
                    int iTitleContentDelimPos = sTitleAndContent.IndexOf(": ");
                    if (iTitleContentDelimPos > -1)
                    {
                        CKEventField ckEventField = new CKEventField();
                        ckEventField.title = sTitleAndContent.Substring(0, iTitleContentDelimPos);
                        ckEventField.content = sTitleAndContent.Substring(iTitleContentDelimPos + 2);
                        ckEventField.mapping = "public";
                        ckEventFieldList.Add(ckEventField);
                    }
                }
                else if (sLine.EndsWith(" [intern] ") || sLine.EndsWith(" [intern]"))
                {
                    int iFrontPos = sLine.IndexOf(" [intern]");
                    string sTitleAndContent = sLine.Substring(0, iFrontPos);
                    int iTitleContentDelimPos = sTitleAndContent.IndexOf(": ");
                    if (iTitleContentDelimPos > -1)
                    {
                        CKEventField ckEventField = new CKEventField();
                        ckEventField.title = sTitleAndContent.Substring(0, iTitleContentDelimPos);
                        ckEventField.content = sTitleAndContent.Substring(iTitleContentDelimPos + 2);
                        ckEventField.mapping = "internal";
                        ckEventFieldList.Add(ckEventField);
                    }
                }
            }
            // Any non-null body yields an array here, empty when no field lines were found.
            ckEvent.event_fields = ckEventFieldList.ToArray();
        }

        /// <summary>
        /// Returns the text before strEnd, or before altStrEnd if strEnd is not found. Returns
        /// the whole text if neither is found, and empty if the text is empty.
        /// </summary>
        public static string getStringTill(string strSource, string strEnd, string altStrEnd = null)
        {
            if (isEmpty(strSource)) return "";
            // strEnd wins over altStrEnd wherever they stand: ("a\r\n\r\nb", "\r\n\r\n") gives
            // "a".
            if (strSource.Contains(strEnd))
            {
                int pos = strSource.IndexOf(strEnd);
                return strSource.Substring(0, pos);
            }
            else if (altStrEnd != null)
            {
                int altPos = strSource.IndexOf(altStrEnd);
                if (altPos < 0) return strSource;
                return strSource.Substring(0, altPos);
            }

            return strSource;
        }

        /// <summary>
        /// Returns the text after strStart up to strEnd, or to the end of the source if strEnd
        /// does not follow. Empty if strStart is not in the source.
        /// </summary>
        public static string getStringBetween(string strSource, string strStart, string strEnd)
        {
            if (isEmpty(strSource)) return "";
            if (strSource.Contains(strStart))
            {
                int Start, End;
                // The end is searched only after the start text, so it must follow it: ("Notiz:
                // Saal\r\nX", "Notiz: ", "\r\n") gives "Saal".
                Start = strSource.IndexOf(strStart, 0) + strStart.Length;
                End = strSource.IndexOf(strEnd, Start);
                if (Start > -1 && End == -1) End = strSource.Length;
                if (End - Start < 0) return "";
                return strSource.Substring(Start, End - Start);
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Maps each ';'-separated category name to the id of the readable group with exactly that
        /// title; names without a group are dropped. FirstOrDefault on no match yields a pair with
        /// a null Key, which isEmpty filters out. The result is never null.
        /// </summary>
        private List<string> getGroupIDsFromOLEventCategories(ref Microsoft.Office.Interop.Outlook.AppointmentItem olEvent)
        {
            List<string> groupIds = new List<string>();
            if (olEvent.Categories != null)
            {
                foreach (string category in olEvent.Categories.Split(';'))
                {
                    string groupID = this.CKReadableGroups.Where(x => x.Value == category).FirstOrDefault().Key;
                    if (!isEmpty(groupID))
                    {
                        groupIds.Add(groupID);
                    }
                }
            }
            return groupIds;
        }

        /// <summary>
        /// German label for a CK event_type; unknown types give "".
        /// </summary>
        private string getEventtypDeutsch(CKEvent ckEvent)
        {
            string etd = "";
            if (ckEvent.event_type == "Single")
            {
                etd = "Einzel-Termin";
            }
            else if (ckEvent.event_type == "CycleMaster")
            {
                etd = "Master-Termin";
            }
            else if (ckEvent.event_type == "CycleNormal")
            {
                etd = "Zyklischer Termin";
            }
            else if (ckEvent.event_type == "CycleVariant")
            {
                etd = "Zyklus-Variante";
            }
            else if (ckEvent.event_type == "CycleException")
            {
                etd = "Zyklus-Ausnahme";
            }
            return etd;
        }

        /// <summary>
        /// An Outlook item is labelled as master when it is recurring and as single otherwise.
        /// </summary>
        private string getEventtypDeutsch(Microsoft.Office.Interop.Outlook.AppointmentItem olEvent)
        {
            string etd = "";
            if (olEvent.IsRecurring)
            {
                etd = "Master-Termin";
            }
            else
            {
                etd = "Einzel-Termin";
            }
            return etd;
        }

        /// <summary>
        /// Called with 0 at the start and end of a sync and with the item count before bulk
        /// deletion.
        /// </summary>
        private void resetProgressBarTo(int maximum = 0)
        {
            this.progressBar.Maximum = maximum;
            this.progressBar.Value = 0;
            this.lblFortschrittText.Text = progressBar.Value.ToString() + " / " + progressBar.Maximum.ToString();
        }

        /// <summary>
        /// ProgressBar rejects a Value above Maximum with an exception, so each item must be
        /// counted only once across its paths.
        /// </summary>
        private void updateProgressBarStep(int step = 1)
        {
            this.progressBar.Value += step;
            this.lblFortschrittText.Text = this.getFortschrittText(0);
        }

        /// <summary>
        /// With offset 0 this is the label text; the loops pass 1 to number the item being handled.
        /// </summary>
        private string getFortschrittText(int offset = 0)
        {
            int val = this.progressBar.Value + offset;
            return val.ToString() + "/" + this.progressBar.Maximum.ToString();
        }

        /// <summary>
        /// Blank input gives just a line break for spacer lines. Otherwise the password from the
        /// settings form is masked where it follows "&amp;Usercode=", and a timestamp in the
        /// culture's "G" format leads the line.
        /// </summary>
        protected string getLogTextPrepared(string logText = "")
        {
            if (isEmpty(logText))
            {
                return System.Environment.NewLine;
            }
            DateTime dtNow = DateTime.Now;
            try
            {
                // remove password for logging
                logText = logText.Replace("&Usercode=" + Program.myEinstellungenForm.tbPasswort.Text, "&Usercode=***");
            }
            catch
            {
                // nothing - e.g. Program.myEinstellungenForm.tbPasswort not initialized yet
            }
            logText = dtNow.ToString("G") + ": " + logText + System.Environment.NewLine;
            return logText;
        }

        /// <summary>
        /// Every line goes to the on-screen log and FilenameLog, to the debug file when debug
        /// logging is on, and to the console in auto-sync mode.
        /// </summary>
        public void Log(string logText = "")
        {
            logText = this.getLogTextPrepared(logText);
            if (CKInit.DO_AUTOSYNC)
            {
                Console.WriteLine(logText); // for auto-sync-command
            }
            // The whole text is reassigned on each call, then the caret moves to the end and the
            // box repaints so progress shows during long loops.
            this.textBoxLog.Text += logText;
            this.textBoxLog.SelectionStart = this.textBoxLog.Text.Length;
            this.textBoxLog.ScrollToCaret();
            this.textBoxLog.Refresh();
            File.AppendAllText(FilenameLog, logText);
            if (CKInit.DO_DEBUG_LOG)
            {
                File.AppendAllText(FilenameLogDebug, logText);
            }
        }

        /// <summary>
        /// Debug lines go only to the debug file and are dropped when debug logging is off.
        /// </summary>
        public void LogDebug(string logText = "")
        {
            // mostly in subroutines because of long loops
            if (!CKInit.DO_DEBUG_LOG)
            {
                return;
            }
            logText = this.getLogTextPrepared(logText);
            File.AppendAllText(FilenameLogDebug, logText);
        }

        /// <summary>
        /// Example: "yyyy-MM-dd HH:mm:ss" with delimiter "," gives "dd.MM.yyyy, HH:mm:ss"; the
        /// delimiter is added even when no time follows, and input shorter than 10 characters gives
        /// "".
        /// </summary>
        public static string makeDateD(string dateE, string appendixDelim = "")
        {
            // German date based on "yyyy-MM-dd" or "yyyy-MM-dd HH:mm:ss" or "yyyy-MM-dd HH:mm:00"
            if (isEmpty(dateE)) return "";
            if (dateE.Length < 10) return "";
            string year = dateE.Substring(0, 4);
            string month = dateE.Substring(5, 2);
            string day = dateE.Substring(8, 2);
            string rest = dateE.Substring(10); // if any
            return day + "." + month + "." + year + appendixDelim + rest;
        }

        /// <summary>
        /// The inverse of makeDateD; fixed positions mean day and month must be zero-padded.
        /// </summary>
        public static string makeDateE(string dateD, string appendixDelim = "")
        {
            // English date based on "dd.MM.yyyy" or "dd.MM.yyyy HH:mm:ss" or "dd.MM.yyyy HH:mm:00"
            if (isEmpty(dateD)) return "";
            if (dateD.Length < 10) return "";
            string day = dateD.Substring(0, 2);
            string month = dateD.Substring(3, 2);
            string year = dateD.Substring(6, 4);
            string rest = dateD.Substring(10); // if any
            return year + "-" + month + "-" + day + appendixDelim + rest;
        }

        /// <summary>
        /// Builds "dd.MM.yyyy, HH:mm Uhr" plus an until part when date or time differ and an until
        /// field is set. With until_date empty and until_time "12:00" the tail is " - 12:00 Uhr";
        /// on one day with both fields set the date is repeated.
        /// </summary>
        private static string getTimeStringCK(CKEvent ckEvent)
        {
            if (ckEvent == null) return "";
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(makeDateD(ckEvent.from_date));
            if (!isEmpty(ckEvent.from_time))
            {
                sb.Append(", " + ckEvent.from_time + " Uhr");
            }
            if (ckEvent.from_date != ckEvent.until_date || ckEvent.from_time != ckEvent.until_time)
            {
                if (!isEmpty(ckEvent.until_date) || !isEmpty(ckEvent.until_time))
                {
                    sb.Append(" - " + makeDateD(ckEvent.until_date));
                    if (!isEmpty(ckEvent.until_date) && !isEmpty(ckEvent.until_time))
                    {
                        sb.Append(", ");
                    }
                    if (!isEmpty(ckEvent.until_time))
                    {
                        sb.Append(ckEvent.until_time + " Uhr");
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// An all-day item's exclusive end is moved back a day, so a one-day all-day item shows
        /// only its date. A timed item on one day gets only the end time after the dash.
        /// </summary>
        private static string getTimeStringOL(Microsoft.Office.Interop.Outlook.AppointmentItem olEvent)
        {
            System.Text.StringBuilder timeString = new System.Text.StringBuilder();
            DateTime start = TrimMilliseconds(olEvent.Start);
            DateTime end = TrimMilliseconds(olEvent.End);
            if (olEvent.AllDayEvent)
            {
                end = end.AddDays(-1);
            }

            timeString.Append(start.ToString("dd.MM.yyyy"));
            if (!olEvent.AllDayEvent)
            {
                timeString.Append(", " + start.ToString("HH:mm") + " Uhr");
            }
            if (!start.Equals(end))
            {
                timeString.Append(" - ");
                if (!start.ToString("dd.MM.yyyy HH:mm").Equals(end.ToString("dd.MM.yyyy HH:mm")))
                {
                    if (!start.ToString("dd.MM.yyyy").Equals(end.ToString("dd.MM.yyyy")))
                    {
                        timeString.Append(end.ToString("dd.MM.yyyy"));
                        if (!olEvent.AllDayEvent)
                        {
                            timeString.Append(",");
                        }
                    }
                    if (!olEvent.AllDayEvent)
                    {
                        timeString.Append(" " + end.ToString("HH:mm") + " Uhr");
                    }
                }
            }
            return timeString.ToString();
        }

        /// <summary>
        /// Only null or length 0 count as empty; whitespace does not.
        /// </summary>
        public static bool isEmpty(string text)
        {
            if (text == null) return true;
            if (text.Length < 1) return true;
            return false;
        }

        /// <summary>
        /// Longer text is cut to maxChars and gets "...", so with 50 the result has 53 characters.
        /// </summary>
        public string shortenText(string text, int maxChars)
        {
            if (isEmpty(text))
            {
                return "";
            }
            string ret;
            if (text.Length > maxChars)
            {
                try
                {
                    ret = text.Substring(0, maxChars) + "...";
                }
                catch
                {
                    ret = text;
                }
                return ret;
            }
            else
            {
                return text;
            }
        }

        /// <summary>
        /// Drops the milliseconds and keeps the Kind, so trimmed values compare equal with times
        /// parsed from second-precision strings.
        /// </summary>
        public static DateTime TrimMilliseconds(DateTime dt)
        {
            return new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second, 0, dt.Kind);
        }

        /// <summary>
        /// Midnight of the given day, keeping the Kind.
        /// </summary>
        public static DateTime GetDayStart(DateTime dt)
        {
            return new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0, 0, dt.Kind);
        }

        /// <summary>
        /// Last millisecond of the given day, so a start anywhere on that day is not after it.
        /// </summary>
        public static DateTime GetDayEnd(DateTime dt)
        {
            return new DateTime(dt.Year, dt.Month, dt.Day, 23, 59, 59, 999, dt.Kind);
        }

        /// <summary>
        /// Start is allowed unless overwrite mode is chosen with no direction or with a direction
        /// whose sync is off; with only CK to Outlook checked, index 1 gives false.
        /// </summary>
        private bool isAutoUeberschreibrichtungOK()
        {
            if (!rbOverwriteConflictsInDirection.Checked)
            {
                return true;
            }
            else if (ckOverwriteConflictsInDirection.SelectedIndex < 0)
            {
                return false;
            }
            else if (cbCKtoOL.Checked && ckOverwriteConflictsInDirection.SelectedIndex == 0)
            {
                return true;
            }
            else if (this.cbOLtoCK.Checked && ckOverwriteConflictsInDirection.SelectedIndex == 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Turns a CK weekday list into Outlook day flags: "1,3" gives olMonday|olWednesday;
        /// unknown parts are ignored and an empty list gives 0.
        /// </summary>
        public static Microsoft.Office.Interop.Outlook.OlDaysOfWeek getOutlookWeekdays(string ckWeekdayCSV)
        {
            Microsoft.Office.Interop.Outlook.OlDaysOfWeek retObj = 0;
            if (isEmpty(ckWeekdayCSV)) return retObj;
            foreach (string occ in ckWeekdayCSV.Split(","))
            {
                if (occ == "1") retObj |= Microsoft.Office.Interop.Outlook.OlDaysOfWeek.olMonday;
                else if (occ == "2") retObj |= Microsoft.Office.Interop.Outlook.OlDaysOfWeek.olTuesday;
                else if (occ == "3") retObj |= Microsoft.Office.Interop.Outlook.OlDaysOfWeek.olWednesday;
                else if (occ == "4") retObj |= Microsoft.Office.Interop.Outlook.OlDaysOfWeek.olThursday;
                else if (occ == "5") retObj |= Microsoft.Office.Interop.Outlook.OlDaysOfWeek.olFriday;
                else if (occ == "6") retObj |= Microsoft.Office.Interop.Outlook.OlDaysOfWeek.olSaturday;
                else if (occ == "7") retObj |= Microsoft.Office.Interop.Outlook.OlDaysOfWeek.olSunday;
            }
            return retObj;
        }

        /// <summary>
        /// Reverse of getOutlookWeekdays with Monday first: olTuesday|olSunday gives "2,7".
        /// </summary>
        public static string getCKCycleDetailWeekdaysCSVString(Microsoft.Office.Interop.Outlook.OlDaysOfWeek olDaysOfWeek)
        {
            List<string> items = new List<string>();
            if ((olDaysOfWeek & Microsoft.Office.Interop.Outlook.OlDaysOfWeek.olMonday) > 0) items.Add("1");
            if ((olDaysOfWeek & Microsoft.Office.Interop.Outlook.OlDaysOfWeek.olTuesday) > 0) items.Add("2");
            if ((olDaysOfWeek & Microsoft.Office.Interop.Outlook.OlDaysOfWeek.olWednesday) > 0) items.Add("3");
            if ((olDaysOfWeek & Microsoft.Office.Interop.Outlook.OlDaysOfWeek.olThursday) > 0) items.Add("4");
            if ((olDaysOfWeek & Microsoft.Office.Interop.Outlook.OlDaysOfWeek.olFriday) > 0) items.Add("5");
            if ((olDaysOfWeek & Microsoft.Office.Interop.Outlook.OlDaysOfWeek.olSaturday) > 0) items.Add("6");
            if ((olDaysOfWeek & Microsoft.Office.Interop.Outlook.OlDaysOfWeek.olSunday) > 0) items.Add("7");
            return String.Join(",", items);
        }


        /// <summary>
        /// Loads only while the cache is empty; a failed response leaves it empty, so the next call
        /// asks again. Returns whether any groups are known.
        /// </summary>
        private bool GetOrLoadCKReadableGroups()
        {
            if (this.CKReadableGroups.Count() < 1)
            {
                CKResponse response = CKRequest.Send("LoadCKReadableGroups", "", null);
                if (response.isOK())
                {
                    this.CKReadableGroups = System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(response.JSON);
                }
                else
                {
                    this.CKReadableGroups.Clear();
                }
            }
            return (this.CKReadableGroups.Count() > 0);
        }

        private bool GetOrLoadCKWriteableGroups()
        {
            if (this.CKWriteableGroups.Count() < 1)
            {
                CKResponse response = CKRequest.Send("LoadCKWriteableGroups", "", null);
                if (response.isOK())
                {
                    this.CKWriteableGroups = System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(response.JSON);
                }
                else
                {
                    this.CKWriteableGroups.Clear();
                }
            }
            return (this.CKWriteableGroups.Count() > 0);
        }

        /// <summary>
        /// DataSource is cleared before rebinding so the list is rebuilt from the current cache;
        /// items are the dictionary's pairs, showing Value and using Key. Returns whether any
        /// groups are listed.
        /// </summary>
        private bool RefillCKReadableGroupsListBox()
        {
            lbCKReadableGroups.DataSource = null;
            lbCKReadableGroups.ClearSelected();
            if (this.CKReadableGroups.Count() < 1)
            {
                this.GetOrLoadCKReadableGroups();
            }
            lbCKReadableGroups.DataSource = new BindingSource(this.CKReadableGroups, null);
            lbCKReadableGroups.ValueMember = "Key";
            lbCKReadableGroups.DisplayMember = "Value";
            return (this.CKReadableGroups.Count() > 0);
        }

        private bool RefillCKWriteableGroupsListBox()
        {
            lbWriteableGroupsWriteOLtoCK.DataSource = null;
            lbWriteableGroupsWriteOLtoCK.ClearSelected();
            if (this.CKWriteableGroups.Count() < 1)
            {
                this.GetOrLoadCKWriteableGroups();
            }
            lbWriteableGroupsWriteOLtoCK.DataSource = new BindingSource(this.CKWriteableGroups, null);
            lbWriteableGroupsWriteOLtoCK.ValueMember = "Key";
            lbWriteableGroupsWriteOLtoCK.DisplayMember = "Value";
            return (this.CKWriteableGroups.Count() > 0);
        }

        /// <summary>
        /// Rebuilds the category list from the namespace categories keyed by CategoryID, plus a
        /// pseudo entry whose key and name are the same literal, sorted by name. LoadOLEvents
        /// compares these names against appointment categories.
        /// </summary>
        private void LoadOLCategories()
        {
            lbOLCategories.DataSource = null;
            lbOLCategories.ClearSelected();
            Dictionary<string, string> categoriesDictionary = new Dictionary<string, string>();
            // add "no category"
            categoriesDictionary.Add("- OHNE KATEGORIE -", "- OHNE KATEGORIE -");
            // add "real" categories
            foreach (Microsoft.Office.Interop.Outlook.Category category in Program.myMapiNamespace.Categories)
            {
                categoriesDictionary.Add(category.CategoryID, category.Name);
            }
            // sort elements by value
            var sortedDictionary = from entry in categoriesDictionary orderby entry.Value ascending select entry;
            // bind data to listbox
            lbOLCategories.DataSource = new BindingSource(sortedDictionary.ToList(), null);
            lbOLCategories.ValueMember = "Key";
            lbOLCategories.DisplayMember = "Value";
        }

        /// <summary>
        /// Reads a user property as text; a missing property or null value ends in the catch and
        /// gives "".
        /// </summary>
        private string GetUserProperty(string key, in Microsoft.Office.Interop.Outlook.AppointmentItem olEvent)
        {
            string returnString = "";
            try
            {
                // ToString -> for COM exception
                returnString = olEvent.UserProperties[key].Value.ToString();
            }
            catch
            {
                returnString = "";
            }
            return returnString;
        }

        /// <summary>
        /// Joins the keys of the selected pairs with commas, e.g. keys "3" and "7" give "3,7".
        /// </summary>
        private string GetKeysOfKeyValueListAsCSVString(ListBox.SelectedObjectCollection selectedItems)
        {
            // CSV string of selected items
            string csvString = "";
            string additionalSep = "";
            foreach (KeyValuePair<string, string> groupPair in selectedItems)
            {
                csvString += additionalSep + groupPair.Key;
                additionalSep = ",";
            }
            return csvString;
        }

        /// <summary>
        /// Clears the selection, then selects every item whose key is in the list; keys with no
        /// matching item are ignored.
        /// </summary>
        private void SetListBoxSelectionByCSVSeparatedKeys(string csvString, ref ListBox listBox)
        {
            listBox.ClearSelected();
            string[] csvStringArray = csvString.Split(",");
            for (int i = 0; i < listBox.Items.Count; i++)
            {
                KeyValuePair<string, string> pair = (KeyValuePair<string, string>)listBox.Items[i];
                for (int j = 0; j < csvStringArray.Length; j++)
                {
                    if (pair.Key == csvStringArray[j])
                    {
                        listBox.SetSelected(i, true);
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// Restores the auto-sync setup from the AutoSyncConfig key under the registry path.
        /// Directions go first, because lists are filled only for checked directions and the combo
        /// handler rejects a direction that is off. Setting Checked in code raises no Click, so the
        /// list filling of the click handlers is repeated here. Any exception, for example a
        /// missing key where GetValue returns null, makes it log and return false, keeping controls
        /// already set.
        /// </summary>
        public Boolean AutoSyncConfigurationLaden()
        {
            try
            {
                cbCKtoOL.Checked = Microsoft.Win32.Registry.GetValue(CKInit.CK_SYNC_REGISTRY_PATH + "\\AutoSyncConfig", "cbCKtoOLChecked", "False").ToString() == "True";
                cbOLtoCK.Checked = Microsoft.Win32.Registry.GetValue(CKInit.CK_SYNC_REGISTRY_PATH + "\\AutoSyncConfig", "cbOLtoCKChecked", "False").ToString() == "True";
                dtpFrom.Checked = Microsoft.Win32.Registry.GetValue(CKInit.CK_SYNC_REGISTRY_PATH + "\\AutoSyncConfig", "dtpFromChecked", "False").ToString() == "True";
                dtpUntil.Checked = Microsoft.Win32.Registry.GetValue(CKInit.CK_SYNC_REGISTRY_PATH + "\\AutoSyncConfig", "dtpUntilChecked", "False").ToString() == "True";
                if (dtpFrom.Checked)
                {
                    // Dates were saved as "yyyy-MM-dd" by AutoSyncConfigurationSpeichern.
                    dtpFrom.Value = DateTime.Parse(Microsoft.Win32.Registry.GetValue(CKInit.CK_SYNC_REGISTRY_PATH + "\\AutoSyncConfig", "dtpFrom", "").ToString());
                }
                if (dtpUntil.Checked)
                {
                    dtpUntil.Value = DateTime.Parse(Microsoft.Win32.Registry.GetValue(CKInit.CK_SYNC_REGISTRY_PATH + "\\AutoSyncConfig", "dtpUntil", "").ToString());
                }
                cbCyclicEventsToo.Checked = Microsoft.Win32.Registry.GetValue(CKInit.CK_SYNC_REGISTRY_PATH + "\\AutoSyncConfig", "cbCyclicEventsTooChecked", "False").ToString() == "True";
                cbDeletionsToo.Checked = Microsoft.Win32.Registry.GetValue(CKInit.CK_SYNC_REGISTRY_PATH + "\\AutoSyncConfig", "cbDeletionsTooChecked", "False").ToString() == "True";
                String csvString;
                if (cbCKtoOL.Checked)
                {
                    RefillCKReadableGroupsListBox();
                    csvString = Microsoft.Win32.Registry.GetValue(CKInit.CK_SYNC_REGISTRY_PATH + "\\AutoSyncConfig", "lbCKReadableGroupsSelectedItemKeys", "").ToString();
                    SetListBoxSelectionByCSVSeparatedKeys(csvString, ref lbCKReadableGroups);
                }
                if (cbOLtoCK.Checked)
                {
                    this.LoadOLCategories();
                    csvString = Microsoft.Win32.Registry.GetValue(CKInit.CK_SYNC_REGISTRY_PATH + "\\AutoSyncConfig", "lbOLCategoriesSelectedItemKeys", "").ToString();
                    SetListBoxSelectionByCSVSeparatedKeys(csvString, ref lbOLCategories);
                }
                // Only the two modes that saving accepts are restored; any other value leaves the
                // current radio button as it is.
                csvString = Microsoft.Win32.Registry.GetValue(CKInit.CK_SYNC_REGISTRY_PATH + "\\AutoSyncConfig", "ConflictsSelection", "").ToString();
                if (csvString == "OverwriteConflictsInDirection")
                {
                    rbOverwriteConflictsInDirection.Checked = true;
                }
                else if (csvString == "KeepConflictsUndone")
                {
                    rbKeepConflictsUndone.Checked = true;
                }
                // The index was stored as text; "-1" clears the combo, while an empty value makes
                // Parse throw and ends the load.
                ckOverwriteConflictsInDirection.SelectedIndex = Int32.Parse(Microsoft.Win32.Registry.GetValue(CKInit.CK_SYNC_REGISTRY_PATH + "\\AutoSyncConfig", "ckOverwriteConflictsInDirection", "").ToString());
                if (this.cbOLtoCK.Checked)
                {
                    this.gbEinstellungenOLtoCK.Enabled = true;
                    this.RefillCKWriteableGroupsListBox();
                    csvString = Microsoft.Win32.Registry.GetValue(CKInit.CK_SYNC_REGISTRY_PATH + "\\AutoSyncConfig", "lbWriteableGroupsWriteOLtoCKSelectedItemKeys", "").ToString();
                    SetListBoxSelectionByCSVSeparatedKeys(csvString, ref lbWriteableGroupsWriteOLtoCK);
                    csvString = Microsoft.Win32.Registry.GetValue(CKInit.CK_SYNC_REGISTRY_PATH + "\\AutoSyncConfig", "rbPlannigFix", "").ToString();
                    if (csvString == "scheduled")
                    {
                        rbPlanningOLtoCK.Checked = true;
                    }
                    else if (csvString == "fix")
                    {
                        rbFixOLtoCK.Checked = true;
                    }
                    csvString = Microsoft.Win32.Registry.GetValue(CKInit.CK_SYNC_REGISTRY_PATH + "\\AutoSyncConfig", "rbDisplayPublic", "").ToString();
                    if (csvString == "internal")
                    {
                        rbDisplayInternalOLtoCK.Checked = true;
                    }
                    else if (csvString == "public")
                    {
                        rbDisplayPublicOLtoCK.Checked = true;
                    }
                    cbOLtoCKUseWriteSettingsForAll.Checked = Microsoft.Win32.Registry.GetValue(CKInit.CK_SYNC_REGISTRY_PATH + "\\AutoSyncConfig", "cbOLtoCKUseWriteSettingsForAll", "False").ToString() == "True";
                }
                else
                {
                    this.gbEinstellungenOLtoCK.Enabled = false;
                }
            }
            catch
            {
                Log("Auto-Sync-Konfiguration laden fehlgeschlagen! - Keine gespeicherte Konfiguration vorhanden?");
                return false;
            }
            Log("Auto-Sync-Konfiguration geladen");
            return true;
        }

        /// <summary>
        /// Validates the current setup, then writes it. Only the overwrite and leave-unedited
        /// conflict modes are accepted, and with OL to CK on the "use for all" box and both detail
        /// choices are required. Booleans passed to SetValue are stored as the strings "True" and
        /// "False", which AutoSyncConfigurationLaden compares against.
        /// </summary>
        private Boolean AutoSyncConfigurationSpeichern()
        {
            string csvString = "";
            // check some config for correctness
            if (!cbCKtoOL.Checked && !cbOLtoCK.Checked)
            {
                MessageBox.Show("Sie haben noch keine Synchronisations-Richtung ausgewählt!", "Speicherung für AutoSync so nicht möglich!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (!rbOverwriteConflictsInDirection.Checked && !rbKeepConflictsUndone.Checked)
            {
                MessageBox.Show("Sie haben noch keine zugelassene Variante für 'Auto / Bestätigung' ausgewählt!", "Speicherung für AutoSync so nicht möglich!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (cbCKtoOL.Checked)
            {
                if (lbCKReadableGroups.SelectedItems.Count < 1)
                {
                    MessageBox.Show("Sie haben noch keine Gruppen für CK->OL ausgewählt!", "Speicherung für AutoSync so nicht möglich!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                if (rbOverwriteConflictsInDirection.Checked && ckOverwriteConflictsInDirection.SelectedIndex == -1)
                {
                    MessageBox.Show("Sie haben noch keine zugelassene Variante für 'Auto / Bestätigung' ausgewählt!", "Speicherung für AutoSync so nicht möglich!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                // With only CK to Outlook on, the overwrite direction must be index 0; the OL to
                // CK block below requires index 1 when only that direction is on.
                if (rbOverwriteConflictsInDirection.Checked && !this.cbOLtoCK.Checked && ckOverwriteConflictsInDirection.SelectedIndex != 0)
                {
                    MessageBox.Show("Sie haben noch keine zugelassene Variante für 'Auto / Bestätigung' ausgewählt!", "Speicherung für AutoSync so nicht möglich!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            if (cbOLtoCK.Checked)
            {
                if (lbOLCategories.SelectedItems.Count < 1)
                {
                    MessageBox.Show("Sie haben noch keine Gruppen für OL->CK ausgewählt!", "Speicherung für AutoSync so nicht möglich!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                if (rbOverwriteConflictsInDirection.Checked && ckOverwriteConflictsInDirection.SelectedIndex == -1)
                {
                    MessageBox.Show("Sie haben noch keine zugelassene Variante für 'Auto / Bestätigung' ausgewählt!", "Speicherung für AutoSync so nicht möglich!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                if (rbOverwriteConflictsInDirection.Checked && !cbCKtoOL.Checked && ckOverwriteConflictsInDirection.SelectedIndex != 1)
                {
                    MessageBox.Show("Sie haben noch keine zugelassene Variante für 'Auto / Bestätigung' ausgewählt!", "Speicherung für AutoSync so nicht möglich!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                if (lbWriteableGroupsWriteOLtoCK.SelectedItems.Count < 1)
                {
                    MessageBox.Show("Sie haben noch keine Gruppen-Zuordnungen für Schreibrichtung OL->CK ausgewählt!", "Speicherung für AutoSync so nicht möglich!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                if (!cbOLtoCKUseWriteSettingsForAll.Checked) // simpler
                {
                    MessageBox.Show("Die Einstellung für das Schreiben der Dateil-Einstellungen für die Schreibrichtung OL->CK müss für die Auto-Syhchronisation zwingend aktiviert sein!", "Speicherung für AutoSync so nicht möglich!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                if (!rbPlanningOLtoCK.Checked && !rbFixOLtoCK.Checked)
                {
                    MessageBox.Show("Sie haben noch keine Status-Auswahl für Schreibrichtung OL->CK ausgewählt!", "Speicherung für AutoSync so nicht möglich!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                if (!rbDisplayInternalOLtoCK.Checked && !rbDisplayPublicOLtoCK.Checked)
                {
                    MessageBox.Show("Sie haben noch keine Anzeige-Auswahl für Schreibrichtung OL->CK ausgewählt!", "Speicherung für AutoSync so nicht möglich!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            // All values go under the same AutoSyncConfig key that AutoSyncConfigurationLaden
            // reads.
            Microsoft.Win32.Registry.SetValue(CKInit.CK_SYNC_REGISTRY_PATH + "\\AutoSyncConfig", "cbCKtoOLChecked", cbCKtoOL.Checked);
            Microsoft.Win32.Registry.SetValue(CKInit.CK_SYNC_REGISTRY_PATH + "\\AutoSyncConfig", "cbOLtoCKChecked", cbOLtoCK.Checked);
            Microsoft.Win32.Registry.SetValue(CKInit.CK_SYNC_REGISTRY_PATH + "\\AutoSyncConfig", "dtpFromChecked", dtpFrom.Checked);
            Microsoft.Win32.Registry.SetValue(CKInit.CK_SYNC_REGISTRY_PATH + "\\AutoSyncConfig", "dtpFrom", (dtpFrom.Checked ? dtpFrom.Value.ToString("yyyy-MM-dd") : ""));
            Microsoft.Win32.Registry.SetValue(CKInit.CK_SYNC_REGISTRY_PATH + "\\AutoSyncConfig", "dtpUntilChecked", dtpUntil.Checked);
            Microsoft.Win32.Registry.SetValue(CKInit.CK_SYNC_REGISTRY_PATH + "\\AutoSyncConfig", "dtpUntil", (dtpUntil.Checked ? dtpUntil.Value.ToString("yyyy-MM-dd") : ""));
            Microsoft.Win32.Registry.SetValue(CKInit.CK_SYNC_REGISTRY_PATH + "\\AutoSyncConfig", "cbCyclicEventsTooChecked", cbCyclicEventsToo.Checked);
            Microsoft.Win32.Registry.SetValue(CKInit.CK_SYNC_REGISTRY_PATH + "\\AutoSyncConfig", "cbDeletionsTooChecked", cbDeletionsToo.Checked);
            Microsoft.Win32.Registry.SetValue(CKInit.CK_SYNC_REGISTRY_PATH + "\\AutoSyncConfig", "lbCKReadableGroupsSelectedItemKeys", (cbCKtoOL.Checked ? this.GetKeysOfKeyValueListAsCSVString(lbCKReadableGroups.SelectedItems) : ""));
            Microsoft.Win32.Registry.SetValue(CKInit.CK_SYNC_REGISTRY_PATH + "\\AutoSyncConfig", "lbOLCategoriesSelectedItemKeys", (cbOLtoCK.Checked ? this.GetKeysOfKeyValueListAsCSVString(lbOLCategories.SelectedItems) : ""));
            csvString = "";
            if (rbOverwriteConflictsInDirection.Checked)
            {
                csvString = "OverwriteConflictsInDirection";
            }
            else if (rbKeepConflictsUndone.Checked)
            {
                csvString = "KeepConflictsUndone";
            }
            Microsoft.Win32.Registry.SetValue(CKInit.CK_SYNC_REGISTRY_PATH + "\\AutoSyncConfig", "ConflictsSelection", csvString);
            // The index is written explicitly as a string so the loader can parse it back with
            // Int32.Parse.
            Microsoft.Win32.Registry.SetValue(CKInit.CK_SYNC_REGISTRY_PATH + "\\AutoSyncConfig", "ckOverwriteConflictsInDirection", ckOverwriteConflictsInDirection.SelectedIndex.ToString(), Microsoft.Win32.RegistryValueKind.String);
            Microsoft.Win32.Registry.SetValue(CKInit.CK_SYNC_REGISTRY_PATH + "\\AutoSyncConfig", "lbWriteableGroupsWriteOLtoCKSelectedItemKeys", this.GetKeysOfKeyValueListAsCSVString(lbWriteableGroupsWriteOLtoCK.SelectedItems));
            csvString = "";
            if (rbPlanningOLtoCK.Checked)
            {
                csvString = "scheduled";
            }
            else if (rbFixOLtoCK.Checked)
            {
                csvString = "fix";
            }
            Microsoft.Win32.Registry.SetValue(CKInit.CK_SYNC_REGISTRY_PATH + "\\AutoSyncConfig", "rbPlannigFix", csvString);
            csvString = "";
            if (rbDisplayInternalOLtoCK.Checked)
            {
                csvString = "internal";
            }
            else if (rbDisplayPublicOLtoCK.Checked)
            {
                csvString = "public";
            }
            Microsoft.Win32.Registry.SetValue(CKInit.CK_SYNC_REGISTRY_PATH + "\\AutoSyncConfig", "rbDisplayPublic", csvString);
            Microsoft.Win32.Registry.SetValue(CKInit.CK_SYNC_REGISTRY_PATH + "\\AutoSyncConfig", "cbOLtoCKUseWriteSettingsForAll", cbOLtoCKUseWriteSettingsForAll.Checked);

            Log("Auto-Sync-Konfiguration gespeichert");
            return true;
        }


        // EventHandlers

        private void startButton_Click(object sender, EventArgs e)
        {
            // Einstellungen sperren
            groupBoxSynchronisationsEinschraenkungen.Enabled = false;
            // Settings stay locked while the sync runs; DoSync enables them again at its end.
            cbCKtoOL.Enabled = false;
            cbOLtoCK.Enabled = false;
            // DoSync is not awaited: it runs synchronously up to its first await and then
            // continues from the message loop, which keeps the window responsive to the step
            // buttons.
            this.DoSync();
        }

        /// <summary>
        /// Checks user name, password and calendar choice in the settings form, then logs in with
        /// "CheckLogin". Each failure is logged and the first three also show a dialog. Called
        /// before a sync and on each direction box click.
        /// </summary>
        private bool checkAllStartVoraussetzungenWithMessages()
        {
            // check CKalender settings - stomped before in local mode
            if (isEmpty(Program.myEinstellungenForm.tbNutzername.Text))
            {
                this.Log("Achtung - CKalender-seitiger Nutzername fehlt! - Bitte tragen Sie im Menüpunkt \"Einstellungen\" zuerst einen CKalender-seitigen Nutzernamen ein!");
                MessageBox.Show("Bitte tragen Sie im Menüpunkt \"Einstellungen\" zuerst einen CKalender-seitigen Nutzernamen ein!", "Achtung - CKalender-seitiger Nutzername fehlt", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (isEmpty(Program.myEinstellungenForm.tbPasswort.Text))
            {
                this.Log("Achtung - CKalender-seitiges Passwort fehlt! - Bitte tragen Sie im Menüpunkt \"Einstellungen\" zuerst einen CKalender-seitiges Passowrt ein!");
                MessageBox.Show("Bitte tragen Sie im Menüpunkt \"Einstellungen\" zuerst einen CKalender-seitiges Passowrt ein!", "Achtung - CKalender-seitiges Passwort fehlt", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (Program.myEinstellungenForm.cbKalender.SelectedValue == null || isEmpty(Program.myEinstellungenForm.cbKalender.SelectedValue.ToString()) || Program.myCurrentSelectedOutlookCalendarFolder == null)
            {
                this.Log("Achtung - Outlook-seitig kein Kalender ausgewählt! - Bitte wählen Sie im Menüpunkt \"Einstellungen\" zuerst einen Outlook-Kalender aus!");
                MessageBox.Show("Bitte wählen Sie im Menüpunkt \"Einstellungen\" zuerst einen Outlook-Kalender aus!", "Achtung - Outlook-seitig kein Kalender ausgewählt", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // login check
            CKResponse response = CKRequest.Send("CheckLogin", "", null);
            if (!response.isOK())
            {
                this.Log("CKalender-Login fehlgeschlagen!");
                return false;
            }
            return true;
        }

        // Main Menu events

        private void menueEinstellungenClick(object sender, EventArgs e)
        {
            Program.myEinstellungenForm.ShowDialog(this);
        }

        private void clickNutzungsFunktionshinweise(object sender, EventArgs e)
        {
            // Mono startet per Shell keine Adressen, dort öffnet xdg-open den Browser des Systems
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                System.Diagnostics.Process.Start("xdg-open", CKInit.CK_SYNC_MANUAL_URL);
                return;
            }
            // UseShellExecute is needed so the URL opens in the default handler; .NET Core
            // defaults it to false.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(CKInit.CK_SYNC_MANUAL_URL) { UseShellExecute = true });
        }

        private void clickInfo(object sender, EventArgs e)
        {
            Program.myInfoForm.ShowDialog(this);
        }

        // others

        private void cbCKtoOL_Click(object sender, EventArgs e)
        {
            // Click fires after the box toggled, so Checked is already the new state; failed
            // prerequisites force the box back off.
            if (!this.checkAllStartVoraussetzungenWithMessages())
            {
                this.cbCKtoOL.Checked = false; // can not change
            }
            else
            {
                if (cbCKtoOL.Checked)
                {
                    // The box stays checked only if groups could be loaded, and every group then
                    // starts selected.
                    cbCKtoOL.Checked = this.RefillCKReadableGroupsListBox();
                    this.tabPageCKtoOL.Enabled = true;
                    for (int i = this.lbCKReadableGroups.Items.Count - 1; i >= 0; i--)
                    {
                        this.lbCKReadableGroups.SetSelected(i, true);
                    }
                }
                else
                {
                    this.lbCKReadableGroups.ClearSelected();
                    lbCKReadableGroups.DataSource = null;
                    this.tabPageCKtoOL.Enabled = false;
                }

                if (cbCKtoOL.Checked && cbOLtoCK.Checked)
                {
                    ckOverwriteConflictsInDirection.SelectedIndex = -1; // reset changes in AUTO_UEBERSCHREIB_GRUPPE list, because possible both sides are valid
                }
                else if (cbCKtoOL.Checked)
                {
                    this.tabControlGruppen.SelectedIndex = 0; // visualisieren, wohin es geht
                    ckOverwriteConflictsInDirection.SelectedIndex = 0; // system setup
                }
                else if (cbOLtoCK.Checked)
                {
                    this.tabControlGruppen.SelectedIndex = 1; // visualisieren, wohin es geht
                    ckOverwriteConflictsInDirection.SelectedIndex = 1; // system setup
                }

                this.UpdateStartButtonState();
            }
        }

        private void cbOLtoCK_Click(object sender, EventArgs e)
        {
            if (!this.checkAllStartVoraussetzungenWithMessages())
            {
                this.cbOLtoCK.Checked = false; // can not change
            }
            else
            {
                if (cbOLtoCK.Checked)
                {
                    this.LoadOLCategories();
                    // Readable groups are needed here as well, since they turn Outlook categories
                    // into group ids for the detail settings.
                    this.GetOrLoadCKReadableGroups();
                    this.RefillCKWriteableGroupsListBox();
                    for (int i = this.lbOLCategories.Items.Count - 1; i >= 0; i--)
                    {
                        this.lbOLCategories.SetSelected(i, true);
                    }
                    // dummy to indicate potential selection
                    this.lbWriteableGroupsWriteOLtoCK.ClearSelected();
                }
                else
                {
                    this.lbOLCategories.ClearSelected();
                    lbOLCategories.DataSource = null;
                    this.lbWriteableGroupsWriteOLtoCK.ClearSelected();
                    lbWriteableGroupsWriteOLtoCK.DataSource = null;
                }
                this.tabPageOLtoCK.Enabled = cbOLtoCK.Checked;
                this.gbEinstellungenOLtoCK.Enabled = cbOLtoCK.Checked;

                if (this.cbCKtoOL.Checked && this.cbOLtoCK.Checked)
                {
                    ckOverwriteConflictsInDirection.SelectedIndex = -1; // reset changes in AUTO_UEBERSCHREIB_GRUPPE list, because possible both sides are valid
                }
                else if (this.cbCKtoOL.Checked)
                {
                    this.tabControlGruppen.SelectedIndex = 0; // visualisieren, wohin es geht
                    ckOverwriteConflictsInDirection.SelectedIndex = 0; // system setup
                }
                else if (this.cbOLtoCK.Checked)
                {
                    this.tabControlGruppen.SelectedIndex = 1; // visualisieren, wohin es geht
                    ckOverwriteConflictsInDirection.SelectedIndex = 1; // system setup
                }

                this.UpdateStartButtonState();
            }
        }

        /// <summary>
        /// With exactly one direction on, the visible tab is forced back to that direction's list.
        /// </summary>
        private void tabControlGruppen_Click(object sender, EventArgs e)
        {
            if (this.cbCKtoOL.Checked && this.cbOLtoCK.Checked)
            {
                // do as you like
            }
            else if (!this.cbCKtoOL.Checked && !this.cbOLtoCK.Checked)
            {
                // do as you like
            }
            else if (this.cbCKtoOL.Checked)
            {
                this.tabControlGruppen.SelectedIndex = 0;
            }
            else if (this.cbOLtoCK.Checked)
            {
                this.tabControlGruppen.SelectedIndex = 1;
            }
        }

        /// <summary>
        /// Start needs at least one direction and an overwrite setting that fits it.
        /// </summary>
        private void UpdateStartButtonState()
        {
            if ((cbCKtoOL.Checked || cbOLtoCK.Checked) && this.isAutoUeberschreibrichtungOK())
            {
                btnStart.Enabled = true;
            }
            else
            {
                btnStart.Enabled = false;
            }
        }

        /// <summary>
        /// Each of these handlers only sets nextProcessCommand; ProcessEvent's wait loop and the
        /// DoSync loops read it. Stop and Abbrechen are treated alike throughout.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            nextProcessCommand = "Stop";
        }

        private void btnCKtoOL_Click(object sender, EventArgs e)
        {
            nextProcessCommand = "CKtoOL";
        }

        private void btnOLtoCK_Click(object sender, EventArgs e)
        {
            nextProcessCommand = "OLtoCK";
        }

        private void btnUebergehen_Click(object sender, EventArgs e)
        {
            nextProcessCommand = "Uebergehen";
        }

        private void btnAbbrechen_Click(object sender, EventArgs e)
        {
            nextProcessCommand = "Abbrechen";
        }

        /// <summary>
        /// Choosing overwrite enables the combo and preselects the only active direction; leaving
        /// it clears the choice so isAutoUeberschreibrichtungOK ignores it.
        /// </summary>
        private void rbOverwriteConflictsInDirection_CheckedChanged(object sender, EventArgs e)
        {
            if (rbOverwriteConflictsInDirection.Checked)
            {
                ckOverwriteConflictsInDirection.Enabled = true;
                if (this.cbCKtoOL.Checked && !this.cbOLtoCK.Checked)
                {
                    // select CK if only CK direction is active
                    this.ckOverwriteConflictsInDirection.SelectedIndex = 0;
                }
                else if (!this.cbCKtoOL.Checked && this.cbOLtoCK.Checked)
                {
                    // select OL if only OL direction is active
                    this.ckOverwriteConflictsInDirection.SelectedIndex = 1;
                }
            }
            else
            {
                ckOverwriteConflictsInDirection.Enabled = false;
                ckOverwriteConflictsInDirection.SelectedIndex = -1;
            }
            this.UpdateStartButtonState();
        }

        /// <summary>
        /// A direction that is off is rejected by setting -1, which raises this handler again with
        /// neither branch taken.
        /// </summary>
        private void ckOverwriteConflictsInDirection_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.ckOverwriteConflictsInDirection.SelectedIndex == 0 && !this.cbCKtoOL.Checked)
            {
                this.ckOverwriteConflictsInDirection.SelectedIndex = -1;
            }
            else if (this.ckOverwriteConflictsInDirection.SelectedIndex == 1 && !this.cbOLtoCK.Checked)
            {
                this.ckOverwriteConflictsInDirection.SelectedIndex = -1;
            }
            this.UpdateStartButtonState();
        }

        private void rbAlleEinzelnBestaetigen_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateStartButtonState();
        }

        private void rbKonflikteManuellBestaetigen_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateStartButtonState();
        }

        private void rbKeepConflictsUndone_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateStartButtonState();
        }

        /// <summary>
        /// Deletes every item in the selected calendar after two confirmations; the button is
        /// visible only in the modes tested in the constructor.
        /// </summary>
        private void btnDeleteAllOutlookEvents_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Sollen ALLE Termine in Outlook im Kalender '" + Program.myEinstellungenForm.cbKalender.GetItemText(Program.myEinstellungenForm.cbKalender.SelectedItem) + "' gelöscht werden ???", "ACHTUNG", MessageBoxButtons.YesNo) != DialogResult.Yes) return;
            if (MessageBox.Show("WIRKLICH ???", "ACHTUNG", MessageBoxButtons.YesNo) != DialogResult.Yes) return;
            Microsoft.Office.Interop.Outlook.Items items = Program.myCurrentSelectedOutlookCalendarFolder.Items;
            this.resetProgressBarTo(items.Count);
            // Outlook Items is 1-based and deleting moves later items down, so the loop runs from
            // Count down to 1.
            for (int i = items.Count; i > 0; i--)
            {
                Log("Delete " + items[i].Subject);
                items[i].Delete();
                this.updateProgressBarStep(1);
            }
            Log();
            Log("Fertig!");
        }

        /// <summary>
        /// Loads the saved auto-sync setup into the controls; failure is only logged.
        /// </summary>
        private void konfigurationLadenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.AutoSyncConfigurationLaden();
        }

        private void konfigurationSpeichernToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.AutoSyncConfigurationSpeichern();
        }
    }
}

/*
 * Lets the user edit the CKalender login, an optional proxy and the Outlook calendar to sync, and
 * stores each as a string value under CKInit.CK_SYNC_REGISTRY_PATH. The constructor fills the
 * calendar list from Outlook and then loads the saved values into the controls. Picking a calendar
 * immediately sets the shared Program.myCurrentSelectedOutlookCalendarFolder, so
 * Program.myMapiNamespace must be assigned before the form is built. Speichern writes all seven
 * values and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CKSync2
{
    public partial class EinstellungenForm : Form
    {
        public EinstellungenForm()
        {
            InitializeComponent();
            // Outlook-Kalender: Standardkalender und seine Unterordner (Key = EntryID, Value = Name)
            Dictionary<string, string> kalenderDictionary = new Dictionary<string, string>();
            Microsoft.Office.Interop.Outlook.MAPIFolder calendarFolder = Program.myMapiNamespace.GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderCalendar);
            kalenderDictionary.Add(calendarFolder.EntryID, calendarFolder.Name);
            // Only the direct subfolders of the default calendar are listed; deeper levels are not
            // walked.
            foreach (Microsoft.Office.Interop.Outlook.MAPIFolder folder in calendarFolder.Folders)
            {
                kalenderDictionary.Add(folder.EntryID, folder.Name);
            }
            // ValueMember vor DataSource, damit SelectedValue schon beim Binden die EntryID ist
            cbKalender.ValueMember = "Key";
            cbKalender.DisplayMember = "Value";
            cbKalender.DataSource = new BindingSource(kalenderDictionary, null);
            // Binding selects the first entry; resetting to -1 means no calendar is chosen unless
            // a saved EntryID is applied below, and the change handler then sets the shared folder
            // to null.
            cbKalender.SelectedIndex = -1;
            this.EinstellungenLaden();
        }

        private void EinstellungenLaden()
        {
            tbNutzername.Text = GetEinstellung("Nutzername");
            tbPasswort.Text = GetEinstellung("Passwort");
            tbProxyURL.Text = GetEinstellung("ProxyURL");
            tbProxyPort.Text = GetEinstellung("ProxyPort");
            tbProxyNutzername.Text = GetEinstellung("ProxyNutzername");
            tbProxyPasswort.Text = GetEinstellung("ProxyPasswort");
            // An empty value means nothing was saved or the form was saved with no calendar
            // chosen, so the list stays without a selection.
            string kalenderEntryID = GetEinstellung("Kalender");
            if (kalenderEntryID.Length > 0)
            {
                cbKalender.SelectedValue = kalenderEntryID;
            }
        }

        /// <summary>
        /// The result is never null: a missing key gives null (mapped to ""), and a missing value
        /// under an existing key gives the "" default.
        /// </summary>
        private static string GetEinstellung(string name)
        {
            // null, solange noch nie gespeichert wurde
            return Microsoft.Win32.Registry.GetValue(CKInit.CK_SYNC_REGISTRY_PATH, name, "")?.ToString() ?? "";
        }

        /// <summary>
        /// Runs on data binding, on the reset to -1 and on each user choice; SelectedValue is the
        /// EntryID because ValueMember is "Key".
        /// </summary>
        private void cbKalender_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Jeder Synchronisationsschritt arbeitet mit diesem Kalender
            if (cbKalender.SelectedValue == null)
            {
                Program.myCurrentSelectedOutlookCalendarFolder = null;
            }
            else
            {
                Program.myCurrentSelectedOutlookCalendarFolder = Program.myMapiNamespace.GetFolderFromID(cbKalender.SelectedValue.ToString());
            }
        }

        private void btnSpeichern_Click(object sender, EventArgs e)
        {
            Microsoft.Win32.Registry.SetValue(CKInit.CK_SYNC_REGISTRY_PATH, "Nutzername", tbNutzername.Text);
            Microsoft.Win32.Registry.SetValue(CKInit.CK_SYNC_REGISTRY_PATH, "Passwort", tbPasswort.Text);
            Microsoft.Win32.Registry.SetValue(CKInit.CK_SYNC_REGISTRY_PATH, "ProxyURL", tbProxyURL.Text);
            Microsoft.Win32.Registry.SetValue(CKInit.CK_SYNC_REGISTRY_PATH, "ProxyPort", tbProxyPort.Text);
            Microsoft.Win32.Registry.SetValue(CKInit.CK_SYNC_REGISTRY_PATH, "ProxyNutzername", tbProxyNutzername.Text);
            Microsoft.Win32.Registry.SetValue(CKInit.CK_SYNC_REGISTRY_PATH, "ProxyPasswort", tbProxyPasswort.Text);
            // With no calendar chosen, "" is written, which EinstellungenLaden reads back as no
            // selection.
            Microsoft.Win32.Registry.SetValue(CKInit.CK_SYNC_REGISTRY_PATH, "Kalender", cbKalender.SelectedValue?.ToString() ?? "");
            this.Close();
        }
    }
}

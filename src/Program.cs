using System;
using System.Linq;
using System.Windows.Forms;

namespace CKSync2
{
    internal static class Program
    {
        public static Microsoft.Office.Interop.Outlook.Application myOutlook = null!;
        public static Microsoft.Office.Interop.Outlook.NameSpace myMapiNamespace = null!;
        public static Microsoft.Office.Interop.Outlook.MAPIFolder? myCurrentSelectedOutlookCalendarFolder;
        public static EinstellungenForm myEinstellungenForm = null!;
        public static InfoForm myInfoForm = null!;
        public static MainForm myMainForm = null!;

        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// -autosync: gespeicherte Einstellungen und AutoSync-Konfiguration laden, synchronisieren, beenden
        /// -debug: alle Requests und Antworten zusätzlich in CKSync2DebugLog.txt schreiben
        /// </summary>
        [STAThread]
        internal static void Main(string[] args)
        {
            CKInit.DO_AUTOSYNC = args.Contains("-autosync");
            CKInit.DO_DEBUG_LOG = args.Contains("-debug");
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            myOutlook = new Microsoft.Office.Interop.Outlook.Application();
            myMapiNamespace = myOutlook.GetNamespace("MAPI");
            // Die Einstellungen werden beim Erzeugen aus der Registry gelesen, also vor dem Hauptfenster
            myEinstellungenForm = new EinstellungenForm();
            myInfoForm = new InfoForm();
            myMainForm = new MainForm();
            if (CKInit.DO_AUTOSYNC)
            {
                myMainForm.Shown += async (sender, e) =>
                {
                    if (myMainForm.AutoSyncConfigurationLaden())
                    {
                        await myMainForm.DoSync();
                    }
                    myMainForm.Close();
                };
            }
            Application.Run(myMainForm);
        }
    }
}

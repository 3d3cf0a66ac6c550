// *************************************************************************************************
//
// STAND-IN für Microsoft Outlook und seine Interop-Bibliothek Microsoft.Office.Interop.Outlook
//
// Outlook läuft hier nicht, und keine Paketquelle bietet die Interop-Bibliothek an. Diese
// Bibliothek trägt deshalb denselben Namen und Namespace, mit nur den Membern, die CKSync2 aufruft,
// und ist ein kleiner, echter Kalenderspeicher: Ordner (Kalender mit Unterordnern, Gelöschte
// Elemente), Termine mit Serienmuster, Ausnahmen und benutzerdefinierten Feldern, und Kategorien.
//
// Der Speicher liegt als JSON-Datei unter dem Pfad der Umgebungsvariable OUTLOOK_STORE (sonst
// OutlookStore.json im Arbeitsverzeichnis) und wird nach jeder Änderung sofort zurückgeschrieben.
// Eine fehlende Datei wird mit einem leeren Kalender und einem leeren Papierkorb angelegt.
//
// *************************************************************************************************

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType { olAppointmentItem }

    public enum OlBusyStatus { olFree, olTentative, olBusy, olOutOfOffice }

    public enum OlUserPropertyType { olText }

    public enum OlRecurrenceType { olRecursDaily, olRecursWeekly, olRecursMonthly, olRecursMonthNth, olRecursYearly }

    // Bit n = DayOfWeek n (Sonntag = 0)
    [Flags]
    public enum OlDaysOfWeek { olSunday = 1, olMonday = 2, olTuesday = 4, olWednesday = 8, olThursday = 16, olFriday = 32, olSaturday = 64 }

    public enum OlDefaultFolders { olFolderCalendar, olFolderDeletedItems }

    public class Application
    {
        public NameSpace Session { get; } = new NameSpace(Store.Load());

        /// <summary>
        /// The Type argument is ignored, and the same NameSpace comes back for any string, whereas
        /// Outlook supports only "MAPI" as the namespace type.
        /// </summary>
        public NameSpace GetNamespace(string Type)
        {
            return Session;
        }
    }

    public class NameSpace
    {
        private readonly Store store;

        internal NameSpace(Store store)
        {
            this.store = store;
        }

        public Categories Categories => new Categories(store);

        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType)
        {
            return store.Folders.First(folder => folder.DefaultFolder == FolderType);
        }

        public MAPIFolder GetFolderFromID(string EntryIDFolder)
        {
            return store.AllFolders().FirstOrDefault(folder => folder.EntryID == EntryIDFolder)
                ?? throw new ArgumentException("Ordner nicht gefunden: " + EntryIDFolder);
        }

        public AppointmentItem GetItemFromID(string EntryIDItem)
        {
            return store.AllFolders().SelectMany(folder => folder.Appointments).FirstOrDefault(item => item.EntryID == EntryIDItem)
                ?? throw new ArgumentException("Element nicht gefunden: " + EntryIDItem);
        }
    }

    internal class Store
    {
        public List<MAPIFolder> Folders { get; set; } = new List<MAPIFolder>();
        public List<Category> Categories { get; set; } = new List<Category>();

        private string path = "";

        private static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping, Converters = { new JsonStringEnumConverter() } };

        internal static Store Load()
        {
            string path = Environment.GetEnvironmentVariable("OUTLOOK_STORE") ?? "OutlookStore.json";
            Store store;
            if (File.Exists(path))
            {
                store = JsonSerializer.Deserialize<Store>(File.ReadAllText(path), jsonOptions)!;
            }
            else
            {
                store = new Store();
                store.Folders.Add(new MAPIFolder { Name = "Kalender", EntryID = NewID("00000000"), DefaultFolder = OlDefaultFolders.olFolderCalendar });
                store.Folders.Add(new MAPIFolder { Name = "Gelöschte Elemente", EntryID = NewID("00000000"), DefaultFolder = OlDefaultFolders.olFolderDeletedItems });
            }
            store.path = path;
            foreach (MAPIFolder folder in store.AllFolders())
            {
                folder.Attach(store);
            }
            store.Write();
            return store;
        }

        internal IEnumerable<MAPIFolder> AllFolders()
        {
            List<MAPIFolder> folders = new List<MAPIFolder>();
            Stack<MAPIFolder> open = new Stack<MAPIFolder>(Folders);
            while (open.Count > 0)
            {
                MAPIFolder folder = open.Pop();
                folders.Add(folder);
                folder.Folders.ForEach(open.Push);
            }
            return folders;
        }

        internal void Write()
        {
            File.WriteAllText(path, JsonSerializer.Serialize(this, jsonOptions));
        }

        internal static string NewID(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").ToUpperInvariant();
        }
    }

    public class MAPIFolder
    {
        public string Name { get; set; } = "";
        public string EntryID { get; set; } = "";
        public List<MAPIFolder> Folders { get; set; } = new List<MAPIFolder>();

        [JsonIgnore]
        public Items Items => new Items(this);

        [JsonInclude]
        internal OlDefaultFolders? DefaultFolder { get; set; }

        [JsonInclude]
        internal List<AppointmentItem> Appointments { get; set; } = new List<AppointmentItem>();

        internal Store Store = null!;

        internal void Attach(Store store)
        {
            Store = store;
            foreach (AppointmentItem item in Appointments)
            {
                item.Attach(this);
            }
        }
    }

    public class Items : IEnumerable
    {
        private readonly MAPIFolder folder;

        internal Items(MAPIFolder folder)
        {
            this.folder = folder;
        }

        public int Count => folder.Appointments.Count;

        // wie in Outlook ab 1 gezählt
        public AppointmentItem this[int Index] => folder.Appointments[Index - 1];

        // Das neue Element gehört erst nach Save() zum Ordner
        public AppointmentItem Add(OlItemType Type)
        {
            // Type is ignored and an appointment is always created, whereas Outlook's Items.Add
            // can also create other kinds of item.
            return new AppointmentItem { Folder = folder };
        }

        // Kopie, damit Speichern und Löschen während einer Aufzählung möglich bleiben
        public IEnumerator GetEnumerator()
        {
            return folder.Appointments.ToList().GetEnumerator();
        }
    }

    public class AppointmentItem
    {
        public string? Subject { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public bool AllDayEvent { get; set; }
        public string? Body { get; set; }
        public OlBusyStatus BusyStatus { get; set; } = OlBusyStatus.olBusy;
        public string? Location { get; set; }
        // durch ";" getrennt
        public string? Categories { get; set; }

        [JsonInclude]
        public string GlobalAppointmentID { get; internal set; } = "";
        [JsonInclude]
        public string EntryID { get; internal set; } = "";
        [JsonInclude]
        public DateTime LastModificationTime { get; internal set; }
        [JsonInclude]
        public UserProperties UserProperties { get; internal set; } = new UserProperties();

        [JsonInclude]
        internal RecurrencePattern? Recurrence { get; set; }

        [JsonIgnore]
        public bool IsRecurring => Recurrence != null;

        internal MAPIFolder Folder = null!;
        // nur bei einem Vorkommen einer Serie: das Serienmuster und das ursprüngliche Datum
        internal RecurrencePattern? Occurrence;
        internal DateTime OriginalDate;

        internal void Attach(MAPIFolder folder)
        {
            Folder = folder;
            Recurrence?.Attach(this);
        }

        public RecurrencePattern GetRecurrencePattern()
        {
            if (Recurrence == null)
            {
                Recurrence = new RecurrencePattern(this);
            }
            return Recurrence;
        }

        public void ClearRecurrencePattern()
        {
            Recurrence = null;
        }

        public void Save()
        {
            LastModificationTime = DateTime.Now;
            // Ganztägige Termine laufen von Mitternacht bis Mitternacht nach dem letzten Tag
            if (AllDayEvent)
            {
                Start = Start.Date;
                End = End.TimeOfDay > TimeSpan.Zero ? End.Date.AddDays(1) : End.Date;
                if (End <= Start)
                {
                    End = Start.AddDays(1);
                }
            }
            if (Occurrence != null)
            {
                Occurrence.SetException(OriginalDate, this);
            }
            else if (EntryID.Length == 0)
            {
                GlobalAppointmentID = Store.NewID("040000008200E00074C5B7101A82E008");
                EntryID = Store.NewID("00000000");
                Folder.Appointments.Add(this);
            }
            Folder.Store.Write();
        }

        public void Delete()
        {
            if (Occurrence != null)
            {
                Occurrence.SetException(OriginalDate, null);
            }
            else
            {
                // Gelöschte Elemente landen im Papierkorb, von dort werden sie endgültig gelöscht
                Folder.Appointments.Remove(this);
                MAPIFolder deletedItemsFolder = Folder.Store.Folders.First(folder => folder.DefaultFolder == OlDefaultFolders.olFolderDeletedItems);
                if (Folder != deletedItemsFolder && EntryID.Length > 0)
                {
                    deletedItemsFolder.Appointments.Add(this);
                    Folder = deletedItemsFolder;
                }
            }
            Folder.Store.Write();
        }

        internal AppointmentItem CopyAsOccurrence(RecurrencePattern pattern, DateTime start)
        {
            AppointmentItem occurrence = (AppointmentItem)MemberwiseClone();
            occurrence.Start = start;
            occurrence.End = start + (End - Start);
            occurrence.Recurrence = null;
            occurrence.UserProperties = UserProperties.Copy();
            occurrence.Occurrence = pattern;
            occurrence.OriginalDate = start;
            return occurrence;
        }
    }

    public class UserProperties
    {
        [JsonInclude]
        internal List<UserProperty> Properties { get; set; } = new List<UserProperty>();

        public UserProperty? this[string Name] => Properties.FirstOrDefault(property => property.Name == Name);

        // Ein schon vorhandener Name gibt das vorhandene Feld zurück
        public UserProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields, object DisplayFormat)
        {
            // Type, AddToFolderFields and DisplayFormat are ignored here, so every field is plain
            // text, whereas Outlook uses Type to set the field's type.
            UserProperty? property = this[Name];
            if (property == null)
            {
                property = new UserProperty { Name = Name };
                Properties.Add(property);
            }
            return property;
        }

        internal UserProperties Copy()
        {
            return new UserProperties { Properties = Properties.Select(property => new UserProperty { Name = property.Name, Value = property.Value }).ToList() };
        }
    }

    public class UserProperty
    {
        public string Name { get; set; } = "";

        // als Text gespeichert, so wie CKSync2 seine Werte setzt
        [JsonIgnore]
        public object? Value
        {
            get => Text;
            set => Text = value?.ToString();
        }

        [JsonInclude, JsonPropertyName("Value")]
        internal string? Text { get; set; }
    }

    public class RecurrencePattern
    {
        public OlRecurrenceType RecurrenceType { get; set; }
        public int Interval { get; set; }
        public OlDaysOfWeek DayOfWeekMask { get; set; }
        // 1 bis 4, 5 = der letzte dieser Wochentage im Monat
        public int Instance { get; set; }
        public int DayOfMonth { get; set; }
        public int MonthOfYear { get; set; }
        public DateTime PatternStartDate { get; set; }
        public DateTime PatternEndDate { get; set; }

        [JsonInclude]
        public List<Exception> Exceptions { get; internal set; } = new List<Exception>();

        private AppointmentItem master = null!;

        public RecurrencePattern()
        {
        }

        // Ein neues Muster: wöchentlich am Wochentag des Terminbeginns, ohne Ende
        internal RecurrencePattern(AppointmentItem master)
        {
            this.master = master;
            RecurrenceType = OlRecurrenceType.olRecursWeekly;
            Interval = 1;
            DayOfWeekMask = (OlDaysOfWeek)(1 << (int)master.Start.DayOfWeek);
            Instance = (master.Start.Day - 1) / 7 + 1;
            DayOfMonth = master.Start.Day;
            MonthOfYear = master.Start.Month;
            PatternStartDate = master.Start.Date;
            PatternEndDate = DateTime.MaxValue.Date;
        }

        internal void Attach(AppointmentItem master)
        {
            this.master = master;
            foreach (Exception exception in Exceptions.Where(exception => !exception.Deleted))
            {
                exception.AppointmentItem!.Folder = master.Folder;
                exception.AppointmentItem.Occurrence = this;
                exception.AppointmentItem.OriginalDate = exception.OriginalDate;
            }
        }

        public AppointmentItem GetOccurrence(DateTime StartDate)
        {
            Exception? exception = Exceptions.FirstOrDefault(ex => ex.OriginalDate == StartDate || (!ex.Deleted && ex.AppointmentItem!.Start == StartDate));
            if (exception != null && exception.Deleted)
            {
                throw new ArgumentException("Das Vorkommen am " + StartDate + " wurde gelöscht.");
            }
            if (exception != null)
            {
                return exception.AppointmentItem!;
            }
            if (!Occurs(StartDate))
            {
                throw new ArgumentException("Die Serie hat kein Vorkommen am " + StartDate + ".");
            }
            return master.CopyAsOccurrence(this, StartDate);
        }

        internal void SetException(DateTime originalDate, AppointmentItem? changedOccurrence)
        {
            Exceptions.RemoveAll(exception => exception.OriginalDate == originalDate);
            Exceptions.Add(new Exception { OriginalDate = originalDate, Deleted = changedOccurrence == null, AppointmentItem = changedOccurrence });
        }

        private bool Occurs(DateTime start)
        {
            DateTime day = start.Date;
            DateTime first = PatternStartDate.Date;
            if (start.TimeOfDay != master.Start.TimeOfDay || day < first || day > PatternEndDate.Date)
            {
                return false;
            }
            int interval = Math.Max(Interval, 1);
            int months = (day.Year - first.Year) * 12 + day.Month - first.Month;
            bool onWeekday = (DayOfWeekMask & (OlDaysOfWeek)(1 << (int)day.DayOfWeek)) != 0;
            switch (RecurrenceType)
            {
                case OlRecurrenceType.olRecursDaily:
                    return (day - first).Days % interval == 0;
                case OlRecurrenceType.olRecursWeekly:
                    // Wochen ab dem Sonntag vor dem Serienbeginn
                    return onWeekday && (day - first.AddDays(-(int)first.DayOfWeek)).Days / 7 % interval == 0;
                case OlRecurrenceType.olRecursMonthly:
                    return day.Day == DayOfMonth && months % interval == 0;
                case OlRecurrenceType.olRecursMonthNth:
                    bool onInstance = Instance == 5 ? day.AddDays(7).Month != day.Month : (day.Day - 1) / 7 + 1 == Instance;
                    return onWeekday && onInstance && months % interval == 0;
                case OlRecurrenceType.olRecursYearly:
                    return day.Month == MonthOfYear && day.Day == DayOfMonth && (day.Year - first.Year) % interval == 0;
            }
            return false;
        }
    }

    public class Exception
    {
        [JsonInclude]
        public bool Deleted { get; internal set; }
        [JsonInclude]
        public DateTime OriginalDate { get; internal set; }
        // das geänderte Vorkommen, null bei einem gelöschten
        [JsonInclude]
        public AppointmentItem? AppointmentItem { get; internal set; }
    }

    public class Categories : IEnumerable
    {
        private readonly Store store;

        internal Categories(Store store)
        {
            this.store = store;
        }

        /// <summary>
        /// Color and ShortcutKey are ignored, and Category keeps neither, whereas Outlook sets both
        /// on the new category.
        /// </summary>
        public Category Add(string Name, object Color, object ShortcutKey)
        {
            if (store.Categories.Any(category => category.Name == Name))
            {
                throw new ArgumentException("Die Kategorie '" + Name + "' ist bereits vorhanden.");
            }
            Category newCategory = new Category { CategoryID = "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}", Name = Name };
            store.Categories.Add(newCategory);
            store.Write();
            return newCategory;
        }

        public IEnumerator GetEnumerator()
        {
            return store.Categories.ToList().GetEnumerator();
        }
    }

    public class Category
    {
        [JsonInclude]
        public string CategoryID { get; internal set; } = "";
        [JsonInclude]
        public string Name { get; internal set; } = "";
    }
}

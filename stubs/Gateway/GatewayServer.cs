// *************************************************************************************************
//
// STAND-IN für den CKalender-Server, den CKSync2 über sein Gateway (CKRequest) erreicht
//
// Ein kleines Konsolenprogramm, das auf der Loopback-Adresse am angegebenen Port lauscht:
//
//     mono Gateway.exe <port> <daten.json>
//
// Es nimmt die Kommandos von CKRequest.Send als Formular-Body an (CKSync2Version, Username,
// Usercode, Command, die Parameter des Kommandos und zuletzt JData mit einem Termin als JSON) und
// antwortet mit "ERROR: <Meldung>" oder JSON. Alle Antworten werden aus der JSON-Datei berechnet:
// Nutzer (Name, Passwort, lesbare und schreibbare Gruppen), Gruppen (ID -> Titel) und Termine mit
// den Schlüsseln von CKEvent. Die Datei wird bei jeder Anfrage gelesen, so dass eine Änderung von
// Hand wie eine Änderung in CKalender wirkt, und nach jeder Änderung zurückgeschrieben.
//
// *************************************************************************************************

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace Gateway
{
    public class GatewayServer
    {
        private const string GlobalAppointmentIDPrefix = "040000008200E00074C5B7101A82E008";

        private readonly string dataFile;
        private readonly HttpListener listener = new HttpListener();
        private static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public GatewayServer(int port, string dataFile)
        {
            this.dataFile = dataFile;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public static void Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.WriteLine("Aufruf: Gateway.exe <port> <daten.json>");
                return;
            }
            new GatewayServer(int.Parse(args[0]), args[1]).Start();
            Console.WriteLine("CKalender-Gateway (Stand-in) auf http://127.0.0.1:" + args[0] + "/ mit " + args[1]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // beendet
                }
                string body;
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                string answer;
                lock (listener)
                {
                    answer = Answer(body);
                }
                byte[] bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.ContentType = "text/plain; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        // Ein Formular-Body wie jeder Server ihn liest: Paare durch "&" getrennt, URL-kodiert
        private static Dictionary<string, string> ParseForm(string body)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (string pair in body.Split('&'))
            {
                int pos = pair.IndexOf('=');
                if (pos > 0)
                {
                    form[WebUtility.UrlDecode(pair.Substring(0, pos))] = WebUtility.UrlDecode(pair.Substring(pos + 1));
                }
            }
            return form;
        }

        private string Answer(string body)
        {
            Dictionary<string, string> form = ParseForm(body);
            string Param(string name) => form.TryGetValue(name, out string? value) ? value : "";

            JsonObject data = JsonNode.Parse(File.ReadAllText(dataFile))!.AsObject();
            JsonObject? user = data["users"]!.AsArray().Select(node => node!.AsObject())
                .FirstOrDefault(u => Text(u["name"]) == Param("Username") && Text(u["password"]) == Param("Usercode"));
            if (user == null)
            {
                return "ERROR: CKalender-Login fehlgeschlagen!";
            }
            JsonObject groups = data["groups"]!.AsObject();
            HashSet<string> readableGroupIDs = new HashSet<string>(user["readable_group_ids"]!.AsArray().Select(Text));
            List<JsonObject> events = data["events"]!.AsArray().Select(node => node!.AsObject()).ToList();
            // Termine des Nutzers: mindestens eine seiner lesbaren Gruppen
            List<JsonObject> userEvents = events.Where(ev => GroupIDs(ev).Overlaps(readableGroupIDs)).ToList();
            JsonObject? eventByID = events.FirstOrDefault(ev => Text(ev["id"]) == Param("EventID") || Text(ev["id"]) == Param("event_id"));

            switch (Param("Command"))
            {
                case "CheckLogin":
                    return "true";
                case "LoadCKReadableGroups":
                    return GroupTitles(groups, user["readable_group_ids"]!).ToJsonString();
                case "LoadCKWriteableGroups":
                    return GroupTitles(groups, user["writeable_group_ids"]!).ToJsonString();
                case "LoadCKEvents":
                    return LoadCKEvents(events, groups, readableGroupIDs, Param("From"), Param("Until"), Param("Cyclic") == "1", Param("Deleted") == "1", Param("Groups")).ToJsonString();
                case "LoadCKEvent":
                    return eventByID == null ? "[]" : new JsonArray(Row(eventByID, groups)).ToJsonString();
                case "WriteCKEvent":
                    JsonObject sent = JsonNode.Parse(Param("JData"))!.AsObject();
                    JsonObject? record = events.FirstOrDefault(ev => Text(ev["id"]).Length > 0 && Text(ev["id"]) == Text(sent["id"]));
                    if (record == null)
                    {
                        // Neuer Termin; Variante und Ausnahme hängen über event_id an ihrem Master
                        int nextID = (int)data["next_id"]!;
                        data["next_id"] = nextID + 1;
                        record = new JsonObject();
                        data["events"]!.AsArray().Add(record);
                        sent["id"] = nextID.ToString();
                    }
                    foreach (KeyValuePair<string, JsonNode?> field in sent)
                    {
                        record[field.Key] = field.Value?.DeepClone();
                    }
                    // Mit Outlook-ID gilt der Termin als mit Outlook abgeglichen, Stand updated_at
                    if (Text(record["outlook_id"]).Length > 0)
                    {
                        record["outlook_last_entry_time"] = record["updated_at"]?.DeepClone();
                    }
                    Save(data);
                    return JsonSerializer.Serialize(Text(record["id"]));
                case "DeleteCKEvent":
                    if (eventByID == null)
                    {
                        return "ERROR: Termin " + Param("EventID") + " nicht gefunden!";
                    }
                    eventByID["deleted"] = "1";
                    eventByID["updated_at"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    Save(data);
                    return "true";
                case "UpdateOutlookID":
                    if (eventByID == null)
                    {
                        return "ERROR: Termin " + Param("event_id") + " nicht gefunden!";
                    }
                    eventByID["outlook_id"] = Param("outlook_id");
                    // action DELETE: die Löschung hat Outlook erreicht
                    if (form.ContainsKey("action"))
                    {
                        eventByID["outlook_action"] = Param("action");
                    }
                    if (form.ContainsKey("outlook_last_entry_time"))
                    {
                        eventByID["outlook_last_entry_time"] = Param("outlook_last_entry_time");
                        // Variante und Ausnahme ändern die Outlook-Serie ihres Masters: dessen Abgleich rückt mit
                        JsonObject? master = events.FirstOrDefault(ev => Text(eventByID["event_id"]).Length > 0 && Text(ev["id"]) == Text(eventByID["event_id"]));
                        if (master != null)
                        {
                            master["outlook_last_entry_time"] = Param("outlook_last_entry_time");
                        }
                    }
                    Save(data);
                    return "true";
                case "LoadAllEventIDsOutlookIDsNotDeleted":
                    return OutlookIDs(userEvents.Where(ev => Text(ev["outlook_id"]).Length > 0));
                case "LoadAllEventIDsOldOutlookEntryIDs":
                    return OutlookIDs(userEvents.Where(ev => Text(ev["outlook_id"]).Length > 0 && !Text(ev["outlook_id"]).StartsWith(GlobalAppointmentIDPrefix)));
                default:
                    return "ERROR: Unbekanntes Kommando '" + Param("Command") + "'!";
            }
        }

        private static JsonArray LoadCKEvents(List<JsonObject> events, JsonObject groups, HashSet<string> readableGroupIDs, string from, string until, bool cyclic, bool deleted, string groupsParam)
        {
            HashSet<string> groupIDs = new HashSet<string>(groupsParam.Split(','));
            groupIDs.IntersectWith(readableGroupIDs);
            // Gelöschte nur auf Wunsch, und nur bis ihre Löschung Outlook erreicht hat
            bool Wanted(JsonObject ev) => Text(ev["deleted"]) != "1" || (deleted && Text(ev["outlook_id"]).Length > 0 && Text(ev["outlook_action"]) != "DELETE");
            JsonArray rows = new JsonArray();
            foreach (JsonObject ev in events)
            {
                string eventType = Text(ev["event_type"]);
                if (!(eventType == "Single" || (cyclic && eventType == "CycleMaster")) || !GroupIDs(ev).Overlaps(groupIDs) || !Wanted(ev))
                {
                    continue;
                }
                // Zeitraum: ein Master ohne until_date läuft endlos
                string firstDate = Text(ev["from_date"]);
                string lastDate = Text(ev["until_date"]).Length > 0 ? Text(ev["until_date"]) : (eventType == "CycleMaster" ? "9999-12-31" : firstDate);
                if ((from.Length > 0 && string.CompareOrdinal(lastDate, from) < 0) || (until.Length > 0 && string.CompareOrdinal(firstDate, until) > 0))
                {
                    continue;
                }
                rows.Add(Row(ev, groups));
                if (eventType != "CycleMaster")
                {
                    continue;
                }
                // Varianten und Ausnahmen direkt hinter ihrem Master, mit eigener id und dessen als event_id
                foreach (JsonObject child in events.Where(child => Text(child["event_id"]) == Text(ev["id"]) && Text(child["id"]) != Text(ev["id"]) && Wanted(child)))
                {
                    rows.Add(Row(child, groups));
                }
            }
            return rows;
        }

        private static JsonObject Row(JsonObject ev, JsonObject groups)
        {
            JsonObject row = ev.DeepClone().AsObject();
            row["group_titles_ssv"] = string.Join(";", GroupIDs(ev).Where(groups.ContainsKey).Select(id => Text(groups[id])));
            return row;
        }

        private static JsonObject GroupTitles(JsonObject groups, JsonNode groupIDs)
        {
            JsonObject titles = new JsonObject();
            foreach (string id in groupIDs.AsArray().Select(Text).Where(groups.ContainsKey))
            {
                titles[id] = Text(groups[id]);
            }
            return titles;
        }

        // {"id": "outlook_id", ...}, leer als []
        private static string OutlookIDs(IEnumerable<JsonObject> events)
        {
            JsonObject map = new JsonObject();
            foreach (JsonObject ev in events.Where(ev => Text(ev["deleted"]) != "1"))
            {
                map[Text(ev["id"])] = Text(ev["outlook_id"]);
            }
            return map.Count == 0 ? "[]" : map.ToJsonString();
        }

        private static HashSet<string> GroupIDs(JsonObject ev)
        {
            return new HashSet<string>((ev["group_ids"] as JsonArray ?? new JsonArray()).Select(Text));
        }

        private static string Text(JsonNode? node)
        {
            return node == null ? "" : node.GetValueKind() == JsonValueKind.String ? node.GetValue<string>() : node.ToJsonString();
        }

        private void Save(JsonObject data)
        {
            File.WriteAllText(dataFile, data.ToJsonString(jsonOptions));
        }
    }
}

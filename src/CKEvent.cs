/*
 * Holds one event record as a flat set of settable, nullable properties whose snake_case names are
 * used as they stand; the class has no behaviour of its own.
 */
namespace CKSync2
{
    // Klasse *event* in das passende C# umgewandelt
    //
    internal class CKEvent
    {
        public string? id { get; set; }
        public string? event_id { get; set; }
        public string? org_id { get; set; }
        public string? variant_id { get; set; }
        public string? event_type { get; set; }
        public string? title { get; set; }
        /// <summary>
        /// Dates, times, date-times and the deleted flag are all kept as strings rather than
        /// DateTime or bool. Any parsing or comparison therefore has to happen wherever these
        /// values are read.
        /// </summary>
        public string? from_date { get; set; }
        public string? from_time { get; set; }
        public string? from_date_time { get; set; }
        public string? from_date_master { get; set; }
        public string? until_date { get; set; }
        public string? until_time { get; set; }
        public string? until_date_time { get; set; }
        public string? time_text { get; set; }
        public string? text { get; set; }
        public string? note { get; set; }
        public string? place { get; set; }
        public string? cycle { get; set; }
        public string? cycle_interval { get; set; }
        public string? cycle_detail { get; set; }
        /// <summary>
        /// group_ids is the only plain string array here; group_titles_ssv holds its titles as one
        /// string.
        /// </summary>
        public string[]? group_ids { get; set; }
        public string? group_titles_ssv { get; set; }
        public string? responsible { get; set; }
        public string? plan_state { get; set; }
        public string? mapping { get; set; }
        public string? mapping_place { get; set; }
        public string? mapping_note { get; set; }
        public string? mapping_responsible { get; set; }
        public string? background_color { get; set; }
        /// <summary>
        /// Null when no fields were set, so check it before iterating.
        /// </summary>
        public CKEventField[]? event_fields { get; set; }
        public string? outlook_id { get; set; }
        public string? outlook_last_entry_time { get; set; }
        public string? deleted { get; set; }
        public string? last_edit_user { get; set; }
        public string? updated_at { get; set; }
    }
}

namespace CKSync2
{
    // Klasse *event_field* in das passende C# umgewandelt
    //
    internal class CKEventField
    {
        /// <summary>
        /// Lowercase names match the JSON keys of each entry in event_fields.
        /// </summary>
        public string? title { get; set; }
        public string? content { get; set; }
        public string? mapping { get; set; }
    }
}

/*
 * Carries one gateway reply as Error and JSON strings, both starting empty; every check tests
 * their lengths only.
 */
namespace CKSync2
{
    internal class CKResponse
    {
        public bool hasError()
        {
            return (Error.Length > 0);
        }
        public bool hasJSON()
        {
            return (JSON.Length > 0);
        }

        public bool isOK()
        {
            return (hasJSON() && !hasError());
        }

        public string Error = "";
        public string JSON = "";
    }
}

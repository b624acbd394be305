/*
 * Replay metadata held as strings; each field reads "-" until a header is deserialized over it.
 */
namespace TellaDor.Services
{
    public class ReplayHeader
    {
        public string Date = "-";
        public string Hour = "-";
        public string StudentName = "-";
    }
}

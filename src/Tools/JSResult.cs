/*
 * Result object MainForm serializes to JSON for page script: success flag, retry hint, and message
 * or card number.
 */
namespace com.cyrito.SmartERPDesktop.Tools
{
    public class JSResult
    {
        public bool OK
        {
            get;
            set;
        }

        public bool Retry
        {
            get;
            set;
        }

        public string Result
        {
            get;
            set;
        }
    }
}

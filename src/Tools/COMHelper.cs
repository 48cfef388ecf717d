namespace com.cyrito.SmartERPDesktop.Tools
{
    /// <summary>
    /// OLE command values for the browser's ExecWB
    /// </summary>
    public static class COMHelper
    {
        public enum OLECMDID
        {
            OLECMDID_PRINT = 6
        }

        public enum OLECMDEXECOPT
        {
            OLECMDEXECOPT_DONTPROMPTUSER = 2
        }
    }
}

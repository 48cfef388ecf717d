using System.Windows.Forms;

namespace com.cyrito.SmartERPDesktop.Tools
{
    public delegate void HotkeyEventHandler(HotKey key);

    /// <summary>
    /// Values match the Win32 hotkey modifier flags and may be OR-ed together, e.g. 0x2 | 0x4 for
    /// Ctrl+Shift.
    /// </summary>
    public enum KeyModifiers
    {
        MOD_NONE = 0x0,
        MOD_ALT = 0x1,
        MOD_CONTROL = 0x2,
        MOD_SHIFT = 0x4,
        MOD_WIN = 0x8
    }
    /// <summary>  
    /// 快捷键  
    /// </summary>  
    public struct HotKey
    {
        public Keys Key;//按键  
        public KeyModifiers Modifier;//组合键  

    }
}

/*
 * Defines modifier bit values and a struct pairing a Windows Forms key with modifiers to describe
 * one hotkey combination.
 */
using System.Windows.Forms;

namespace com.cyrito.SmartERPDesktop.Tools
{
    public enum KeyModifiers
    {
        MOD_NONE = 0x0,
        Alt = 0x1,
        Control = 0x2,
        Shift = 0x4,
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

/*
 * Registers two hotkeys on a form's handle and feeds PreFilterMessage made-up messages. The check
 * is that only a WM_HOTKEY message carrying the returned id raises OnHotkey, and that it raises it
 * with that registration's key and modifiers.
 */
using System;
using System.Windows.Forms;
using com.cyrito.SmartERPDesktop.Tools;
using Xunit;

namespace SmartERPDesktop.Tests
{
    public class HotkeyHelperTests
    {
        [Fact]
        public void HotkeyMessageRaisesRegisteredKey()
        {
            using (var form = new Form())
            {
                var helper = new HotkeyHelper(form.Handle);
                HotKey? raised = null;
                helper.OnHotkey += key => raised = key;
                helper.RegisterHotkey(Keys.P, KeyModifiers.Control | KeyModifiers.Shift);
                // Only the second registration's id is kept, which shows the id leads to the right
                // one of the two keys.
                var id = helper.RegisterHotkey(Keys.S, KeyModifiers.Control | KeyModifiers.Shift);
                try
                {
                    // 0x0100 is WM_KEYDOWN. It must pass through without being consumed and
                    // without raising the event.
                    var other = Message.Create(form.Handle, 0x0100, (IntPtr)id, IntPtr.Zero);
                    Assert.False(helper.PreFilterMessage(ref other));
                    Assert.Null(raised);

                    // 0x0312 is WM_HOTKEY, with the registration id in wParam.
                    var hotkey = Message.Create(form.Handle, 0x0312, (IntPtr)id, IntPtr.Zero);
                    Assert.True(helper.PreFilterMessage(ref hotkey));
                    Assert.Equal(Keys.S, raised.Value.Key);
                    Assert.Equal(KeyModifiers.Control | KeyModifiers.Shift, raised.Value.Modifier);
                }
                finally
                {
                    // The keys are unregistered in finally so they are released even when an
                    // assertion fails.
                    helper.UnregisterHotkeys();
                }
            }
        }
    }
}

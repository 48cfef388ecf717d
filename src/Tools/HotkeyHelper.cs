/*
 * Registers hotkeys against one window handle and, as a message filter on this thread's message
 * loop, raises OnHotkey when a matching hotkey message arrives. Each hotkey's id is the number
 * registered before it, and that id is both passed to RegisterHotKey and used as the dictionary
 * key, so PreFilterMessage can match the message back to its HotKey. UnregisterHotkeys removes the
 * filter and releases each stored id. The static helpers read live keyboard state through
 * GetKeyState and build a modifier flag from it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace com.cyrito.SmartERPDesktop.Tools
{
    public delegate void HotkeyEventHandler(HotKey key);

    /// <summary>
    /// 热键助手
    /// </summary>
    public class HotkeyHelper : IMessageFilter
    {
        [DllImport("user32.dll")]
        static extern bool RegisterHotKey(IntPtr hWnd, uint id, uint fsModifiers, uint vk);

        [DllImport("user32.dll")]
        static extern bool UnregisterHotKey(IntPtr hWnd, uint id);
        
        [DllImport("user32.dll")]
        static extern int MapVirtualKey(uint uCode, uint uMapType);

        const int VK_SHIFT = 0x10;
        const int VK_CONTROL = 0x11;
        const int VK_MENU = 0x12;

        /// <summary>
        /// 获取虚拟按键
        /// </summary>
        /// <param name="nVirtKey"></param>
        /// <returns></returns>
        [DllImport("user32.dll")]
        static extern short GetKeyState(int nVirtKey);

        /// <summary>
        /// 检查按键状态
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static bool TestKeyPressed(Keys key)
        {
            return TestKeyPressed((int)key);
        }

        /// <summary>
        /// 检查按键状态
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static bool TestKeyPressed(int key)
        {
            // GetKeyState sets the high-order bit while the key is down; on a little-endian
            // machine state[1] is the high byte, so any nonzero value there counts as pressed.
            byte[] state = BitConverter.GetBytes(GetKeyState(key));
            return state[1] > 0;
        }

        /// <summary>
        /// 检查开关状态
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static bool TestKeyToggled(Keys key)
        {
            byte[] state = BitConverter.GetBytes(GetKeyState((int)key));

            // state[0] is the low byte, whose low bit GetKeyState sets while a toggle key such as
            // Caps Lock is on.
            return state[0] > 0;
        }

        /// <summary>
        /// 获取按键
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        public static int GetKey(Keys keyData)
        {
            return GetKey((uint)keyData);
        }

        /// <summary>
        /// 获取按键
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static int GetKey(uint key)
        {
            return MapVirtualKey(key, 2);
        }

        /// <summary>
        /// 获取按键组合标识
        /// </summary>
        /// <returns></returns>
        public static uint GetKeyFlag()
        {
            // Combines the live state of Alt, Control and Shift, e.g. Ctrl and Shift held gives
            // KeyModifiers.Control | KeyModifiers.Shift, and no key held gives 0.
            uint flag = 0;

            if (TestKeyPressed(VK_MENU))
            {
                flag |= (uint)KeyModifiers.Alt;
            }

            if (TestKeyPressed(VK_CONTROL))
            {
                flag |= (uint)KeyModifiers.Control;
            }

            if (TestKeyPressed(VK_SHIFT))
            {
                flag |= (uint)KeyModifiers.Shift;
            }

            return flag;
        }

        /// <summary>
        /// 热键响应窗口
        /// </summary>
        private IntPtr hWnd;
        /// <summary>
        /// 快捷键事件
        /// </summary>
        public event HotkeyEventHandler OnHotkey;
        /// <summary>
        /// 已创建的快捷键列表
        /// </summary>
        private Dictionary<uint, HotKey> keys = new Dictionary<uint, HotKey> { };

        /// <summary>
        /// 构造函数，hWnd为响应热键的窗体句柄
        /// </summary>
        /// <param name="hWnd">窗体句柄</param>
        public HotkeyHelper(IntPtr hWnd)
        {
            this.hWnd = hWnd;
            // The filter sees every message this thread's loop dispatches, for any window, until
            // UnregisterHotkeys removes it.
            Application.AddMessageFilter(this);
        }

        /// <summary>
        /// 注册热键，返回热键唯一Id
        /// </summary>
        /// <param name="key">快捷键按键</param>
        /// <param name="modifier">快捷键组合键</param>
        /// <returns>热键Id，用于在HotKeyCollection中定位热键位置</returns>
        public uint RegisterHotkey(Keys key, KeyModifiers modifier)
        {
            return RegisterHotkey(new HotKey { Key = key, Modifier = modifier });
        }

        /// <summary>
        /// 注册热键
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public uint RegisterHotkey(HotKey key)
        {
            // The first hotkey gets id 0 and the second id 1, matching the order of calls in
            // MainForm_Load.
            var keyId = (uint)keys.Count;
            RegisterHotKey(hWnd, keyId, (uint)key.Modifier, (uint)key.Key);
            keys.Add(keyId, key);
            return keyId;
        }

        /// <summary>
        /// 销毁热键
        /// </summary>
        public void UnregisterHotkeys()
        {
            Application.RemoveMessageFilter(this);

            foreach (var key in keys.Keys)
            {
                UnregisterHotKey(hWnd, key);
            }
        }

        /// <summary>
        /// 预处理窗口消息，实现System.Windows.Forms.IMessageFilter接口
        /// </summary>
        /// <param name="m">窗口消息</param>
        /// <returns></returns>
        public bool PreFilterMessage(ref Message m)
        {
            // 检测到WM_HotKey消息
            if (m.Msg == 0x0312 && OnHotkey != null)
            {
                // The hotkey message's WParam carries the id given to RegisterHotKey; returning
                // true consumes the message, while false lets it go on to its window.
                foreach (var entry in keys)
                {
                    // 判断是否是已识别的快捷键
                    if ((int)m.WParam == (int)entry.Key)
                    {
                        OnHotkey(entry.Value);
                        return true;
                    }
                }
            }

            return false;
        }
    }
}

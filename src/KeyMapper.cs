/*
 * Substitutes function keys seen by a key handler with synthesized key events: F1 is replaced by
 * both overloads, F2 only when the caller allows it. A true result tells the caller a substitute
 * was sent.
 */
using System;
using System.Runtime.InteropServices;


    public static class KeyMapper
    {
        [DllImport("coredll.dll")]
        private static extern void keybd_event(byte bVk, byte bScan,uint dwFlags, UIntPtr dwExtraInfo);

        private static void PressKey(byte keyCode)
        {
            // Two keybd_event calls for the same code, differing only in the flags value.
            keybd_event(keyCode, 0x45, 1, (UIntPtr)0);
            keybd_event(keyCode, 0x45, 3, (UIntPtr)0);
        }

        public static Boolean CheckAndChangeKey(System.Windows.Forms.Keys ThePressedKey)
        {
            if (ThePressedKey == System.Windows.Forms.Keys.F1)
            {
                PressKey(0x6E);
                return true;
            }
            return false;
        }

        public static Boolean CheckAndChangeKey(System.Windows.Forms.Keys ThePressedKey, Boolean AllowMinus)
        {
            if (ThePressedKey == System.Windows.Forms.Keys.F2)
            {
                if (AllowMinus)
                {
                    PressKey(0xBD);
                    return true;
                }
            }

            // F2 with AllowMinus false falls through here and returns false.
            return CheckAndChangeKey(ThePressedKey);
        }


}

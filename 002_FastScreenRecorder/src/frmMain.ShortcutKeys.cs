/*
 * Turns a key press in a shortcut text box into a hotkey choice, and saves settings when the Save
 * button is clicked. The key handler drops modifier, lock, numeric-pad operator, some punctuation
 * and editing or navigation keys. It maps the remaining letters, digits, function keys, arrows,
 * Space, Tab and the decimal point to a label. From these it builds a display string such as
 * "Ctrl+Shift+S", a modifier bitmask and a key code, and hands all three back through ref
 * parameters so the caller decides where the choice is kept. Both handlers log exceptions through
 * Program.oErrorLog rather than letting them escape the event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FastScreenRecorder
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Shared by the shortcut text boxes: the caller passes its own text box and its own three
        /// working values by ref. They are written only when the pressed key is accepted and has a
        /// label. Any other key leaves the text box text and all three ref values exactly as they
        /// were, so the last valid combination stays on screen.
        /// </summary>
        private void shortcutkeytextbox_keydown(TextBox oTextbox, KeyEventArgs e,
            ref string sTempShortcutDisplay, ref uint nTempShortcutModifier, ref uint nTempShortcutKey)
        {
            try
            {
                // The list is rebuilt on every key press and holds keys that can never be the main
                // key of a shortcut. Excluding Ctrl, Alt (Menu), Shift and the Windows keys
                // matters because holding a modifier alone raises KeyDown too; without this,
                // pressing Ctrl first would be treated as a complete shortcut.
                List<Keys> lst = new List<Keys>();
                lst.Add(Keys.ControlKey);
                lst.Add(Keys.Menu);
                lst.Add(Keys.ShiftKey);
                lst.Add(Keys.LWin);
                lst.Add(Keys.RWin);
                lst.Add(Keys.Capital);
                lst.Add(Keys.NumLock);
                lst.Add(Keys.Scroll);
                lst.Add(Keys.Add);
                lst.Add(Keys.Subtract);
                lst.Add(Keys.Multiply);
                lst.Add(Keys.Divide);
                lst.Add(Keys.OemBackslash);
                lst.Add(Keys.OemMinus);
                lst.Add(Keys.Oemplus);
                lst.Add(Keys.Back);
                lst.Add(Keys.Return);
                lst.Add(Keys.Next);
                lst.Add(Keys.Insert);
                lst.Add(Keys.Home);
                lst.Add(Keys.Prior);
                lst.Add(Keys.Delete);
                lst.Add(Keys.End);

                // A key found in the list exits here with nothing changed.
                if (!lst.Contains(e.KeyCode))
                {
                    string sKeyCode = string.Empty;
                    // Only keys with a case below get a label. Any other key, for example a
                    // numeric-pad digit, leaves sKeyCode empty and is dropped by the check that
                    // follows the switch. Letters and top-row digits get their single character,
                    // and named keys get a word such as "Left" or "Space".
                    switch (e.KeyCode)
                    {
                        case Keys.D0:
                            sKeyCode = "0";
                            break;
                        case Keys.D1:
                            sKeyCode = "1";
                            break;
                        case Keys.D2:
                            sKeyCode = "2";
                            break;
                        case Keys.D3:
                            sKeyCode = "3";
                            break;
                        case Keys.D4:
                            sKeyCode = "4";
                            break;
                        case Keys.D5:
                            sKeyCode = "5";
                            break;
                        case Keys.D6:
                            sKeyCode = "6";
                            break;
                        case Keys.D7:
                            sKeyCode = "7";
                            break;
                        case Keys.D8:
                            sKeyCode = "8";
                            break;
                        case Keys.D9:
                            sKeyCode = "9";
                            break;
                        case Keys.A:
                            sKeyCode = "A";
                            break;
                        case Keys.B:
                            sKeyCode = "B";
                            break;
                        case Keys.C:
                            sKeyCode = "C";
                            break;
                        case Keys.D:
                            sKeyCode = "D";
                            break;
                        case Keys.Decimal:
                            sKeyCode = ".";
                            break;
                        case Keys.Down:
                            sKeyCode = "Down";
                            break;
                        case Keys.E:
                            sKeyCode = "E";
                            break;
                        case Keys.End:
                            sKeyCode = "End";
                            break;
                        case Keys.F:
                            sKeyCode = "F";
                            break;
                        case Keys.F1:
                            sKeyCode = "F1";
                            break;
                        case Keys.F10:
                            sKeyCode = "F10";
                            break;
                        case Keys.F11:
                            sKeyCode = "F11";
                            break;
                        case Keys.F12:
                            sKeyCode = "F12";
                            break;
                        case Keys.F13:
                            sKeyCode = "F13";
                            break;
                        case Keys.F14:
                            sKeyCode = "F14";
                            break;
                        case Keys.F15:
                            sKeyCode = "F15";
                            break;
                        case Keys.F16:
                            sKeyCode = "F16";
                            break;
                        case Keys.F17:
                            sKeyCode = "F17";
                            break;
                        case Keys.F18:
                            sKeyCode = "F18";
                            break;
                        case Keys.F19:
                            sKeyCode = "F19";
                            break;
                        case Keys.F2:
                            sKeyCode = "F2";
                            break;
                        case Keys.F20:
                            sKeyCode = "F20";
                            break;
                        case Keys.F21:
                            sKeyCode = "F21";
                            break;
                        case Keys.F22:
                            sKeyCode = "F22";
                            break;
                        case Keys.F23:
                            sKeyCode = "F23";
                            break;
                        case Keys.F24:
                            sKeyCode = "F24";
                            break;
                        case Keys.F3:
                            sKeyCode = "F3";
                            break;
                        case Keys.F4:
                            sKeyCode = "F4";
                            break;
                        case Keys.F5:
                            sKeyCode = "F5";
                            break;
                        case Keys.F6:
                            sKeyCode = "F6";
                            break;
                        case Keys.F7:
                            sKeyCode = "F7";
                            break;
                        case Keys.F8:
                            sKeyCode = "F8";
                            break;
                        case Keys.F9:
                            sKeyCode = "F9";
                            break;
                        case Keys.G:
                            sKeyCode = "G";
                            break;
                        case Keys.H:
                            sKeyCode = "H";
                            break;
                        case Keys.I:
                            sKeyCode = "I";
                            break;
                        case Keys.J:
                            sKeyCode = "J";
                            break;
                        case Keys.K:
                            sKeyCode = "K";
                            break;
                        case Keys.L:
                            sKeyCode = "L";
                            break;
                        case Keys.Left:
                            sKeyCode = "Left";
                            break;
                        case Keys.M:
                            sKeyCode = "M";
                            break;
                        case Keys.N:
                            sKeyCode = "N";
                            break;
                        case Keys.O:
                            sKeyCode = "O";
                            break;
                        case Keys.P:
                            sKeyCode = "P";
                            break;
                        case Keys.Q:
                            sKeyCode = "Q";
                            break;
                        case Keys.R:
                            sKeyCode = "R";
                            break;
                        case Keys.Right:
                            sKeyCode = "Right";
                            break;
                        case Keys.S:
                            sKeyCode = "S";
                            break;
                        case Keys.Space:
                            sKeyCode = "Space";
                            break;
                        case Keys.T:
                            sKeyCode = "T";
                            break;
                        case Keys.Tab:
                            sKeyCode = "Tab";
                            break;
                        case Keys.U:
                            sKeyCode = "U";
                            break;
                        case Keys.Up:
                            sKeyCode = "Up";
                            break;
                        case Keys.V:
                            sKeyCode = "V";
                            break;
                        case Keys.W:
                            sKeyCode = "W";
                            break;
                        case Keys.X:
                            sKeyCode = "X";
                            break;
                        case Keys.Y:
                            sKeyCode = "Y";
                            break;
                        case Keys.Z:
                            sKeyCode = "Z";
                            break;
                        default:
                            break;
                    }

                    // An empty label means the key is unsupported, so the previous shortcut is
                    // kept.
                    if (!string.IsNullOrEmpty(sKeyCode))
                    {
                        string sShortcut = string.Empty;
                        // The mask is cleared before bits are OR-ed in, so a modifier from an
                        // earlier press cannot carry over into this combination.
                        nTempShortcutModifier = 0u;

                        // Modifiers are always written in the order Alt, Ctrl, Shift, whatever
                        // order the user pressed them in. Their bits are Alt = 1, Ctrl = 2 and
                        // Shift = 4. For example, Ctrl+Shift+S gives the mask 2 | 4 = 6 and the
                        // text "Ctrl+Shift+S".
                        if (e.Alt)
                        {
                            sShortcut = "Alt";
                            nTempShortcutModifier |= 1u;
                        }

                        if (e.Control)
                        {
                            // A "+" goes in only when something is already in the string, so there
                            // is no leading separator when Alt is not held.
                            if (!string.IsNullOrEmpty(sShortcut))
                            {
                                sShortcut += "+";
                            }
                            sShortcut += "Ctrl";
                            nTempShortcutModifier |= 2u;
                        }

                        if (e.Shift)
                        {
                            // Same separator rule as for Ctrl. Alt+Shift without Ctrl becomes
                            // "Alt+Shift".
                            if (!string.IsNullOrEmpty(sShortcut))
                            {
                                sShortcut += "+";
                            }
                            sShortcut += "Shift";
                            nTempShortcutModifier |= 4u;
                        }

                        // The plus before the key name is added only when at least one modifier
                        // was written. A bare key such as F5 yields "F5" with a mask of 0.
                        if (!string.IsNullOrEmpty(sShortcut))
                        {
                            sShortcut += "+";
                        }

                        sShortcut += sKeyCode;

                        // The text box shows the built string rather than what the key press
                        // typed. The same string goes back to the caller as the display value.
                        oTextbox.Text = sShortcut;
                        sTempShortcutDisplay = sShortcut;
                        // KeyCode carries only the key itself, without modifier flags, so the
                        // modifiers live only in the mask. For Ctrl+Shift+S this stores the value
                        // of Keys.S, which is 83.
                        nTempShortcutKey = (uint)e.KeyCode;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception message is logged with the method and form names and not rethrown,
                // so a failure here never surfaces from the key event. Any ref values already
                // assigned before the failure keep their new contents.
                Program.oErrorLog.Write("shortcutkeytextbox_keydown", ex.Message, "frmMain");
            }
        }

        /// <summary>
        /// Validation and saving are left to ValidateAndSaveSettings. This handler only reports
        /// success.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The confirmation appears only when ValidateAndSaveSettings returns true. On
                // false, this handler shows nothing further.
                if (ValidateAndSaveSettings())
                {
                    MessageBox.Show(Properties.Resources.Main_Saved, Program.sAppTitle);
                }
            }
            catch (Exception ex)
            {
                // Errors thrown by validation, saving or the message box are logged under this
                // handler's name and then swallowed, so the form stays open.
                Program.oErrorLog.Write("btnSave_Click", ex.Message, "frmMain");
            }
        }
    }
}

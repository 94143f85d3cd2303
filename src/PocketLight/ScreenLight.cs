/*
 * Keeps the backlight device at full power while On is true, and switches a host form to a
 * full-screen view without a menu to match. All state is static and shared by every caller: the
 * power-requirement handle, the host form and the menu it had. Initialize should run before On is
 * set true so the form changes apply; without it only the power requirement is set and released.
 * Setting On false releases the requirement and restores the form's window state, border, control
 * box and saved menu.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace PocketLight
{
    public class ScreenLight
    {
        /// <summary>
        /// Nonzero exactly while a power requirement is held; On reads this handle directly.
        /// </summary>
        static IntPtr _hBacklightReq = IntPtr.Zero;
        /// <summary>
        /// Device passed to SetPowerRequirement; POWER_NAME marks it as a device name.
        /// </summary>
        static string _backlightName = "BKL1:";
        static Form _hostForm = null;
        /// <summary>
        /// Menu taken off the form when going full screen, put back when the requirement is
        /// released.
        /// </summary>
        static MainMenu _hostFormMenu = null;
        const uint POWER_NAME  = 0x00000001;
        
        [DllImport("coredll.dll", EntryPoint = "SetPowerRequirement")]
        static extern IntPtr SetPowerRequirement(
            string pvDevice,
            CEDEVICE_POWER_STATE DeviceState,
            uint DeviceFlags,
            IntPtr pvSystemState, 
            uint StateFlags);

        [DllImport("coredll.dll", EntryPoint = "ReleasePowerRequirement")]
        static extern uint ReleasePowerRequirement(
            IntPtr hPowerReq);

        #region Public Members
        public static bool On
        {
            get
            {
                return _hBacklightReq != IntPtr.Zero;
            }
            set
            {
                if (value)
                {
                    // Setting true while already on does nothing, so the saved menu is not
                    // overwritten with the null menu already in place.
                    if (_hBacklightReq == IntPtr.Zero)
                    {
                        // D0 is full power; the returned handle is what On reports, so a zero
                        // return leaves On false and the form as it was.
                        _hBacklightReq = SetPowerRequirement(_backlightName, CEDEVICE_POWER_STATE.D0, POWER_NAME, IntPtr.Zero, 0);
                        if(_hBacklightReq != IntPtr.Zero && _hostForm != null)
                        {
                            _hostForm.WindowState = FormWindowState.Maximized;
                            _hostForm.FormBorderStyle = FormBorderStyle.None;
                            _hostForm.ControlBox = false;
                            // Saved before clearing so setting On false can put the same menu
                            // back.
                            _hostFormMenu = _hostForm.Menu;
                            _hostForm.Menu = null;
                        }
                    }
                }
                else
                {
                    if (_hBacklightReq != IntPtr.Zero)
                    {
                        // The return value is ignored; the handle is cleared either way, so On
                        // reports false afterwards.
                        ReleasePowerRequirement(_hBacklightReq);
                        _hBacklightReq = IntPtr.Zero;
                        if (_hostForm != null)
                        {
                            _hostForm.WindowState = FormWindowState.Normal;
                            // Always restores FixedSingle, whatever border the form had before.
                            _hostForm.FormBorderStyle = FormBorderStyle.FixedSingle;
                            _hostForm.ControlBox = true;
                            _hostForm.Menu = _hostFormMenu;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only stores the form; nothing changes on screen until On is next set.
        /// </summary>
        public static void Initialize(Form hostForm)
        {
            _hostForm = hostForm;
        }
        #endregion

        /// <summary>
        /// Device power states; only D0, full power, is requested here.
        /// </summary>
        enum CEDEVICE_POWER_STATE
        {
            PwrDeviceUnspecified = -1,
            D0 = 0x0000,
            D1 = 0x0001,
            D2 = 0x0002,
            D3 = 0x0003,
            D4 = 0x0004,
            PwrDeviceMaximum = 5,
        }

        public ScreenLight()
        {
        }
    }
}

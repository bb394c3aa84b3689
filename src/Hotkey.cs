using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace ClipCycler {
  /// <summary>
  /// A system-wide hotkey for one window, through user32. HotkeySelector saves its key and
  /// modifiers with a DataContractSerializer.
  /// </summary>
  [DataContract]
  public class Hotkey: IMessageFilter {
    private const int WM_HOTKEY = 0x0312;
    private static int _lastId;

    private Keys _keyCode;
    private bool _control, _alt, _shift, _windows;
    private Control _window;
    private int _id;

    public event EventHandler Pressed = delegate { };

    public bool Registered { get; private set; }

    [DataMember]
    public Keys KeyCode { get { return _keyCode; } set { _keyCode = value; Reregister(); } }
    [DataMember]
    public bool Control { get { return _control; } set { _control = value; Reregister(); } }
    [DataMember]
    public bool Alt { get { return _alt; } set { _alt = value; Reregister(); } }
    [DataMember]
    public bool Shift { get { return _shift; } set { _shift = value; Reregister(); } }
    [DataMember]
    public bool Windows { get { return _windows; } set { _windows = value; Reregister(); } }

    public void Register(Control window) {
      _window = window;
      if(_keyCode == Keys.None)
        throw new InvalidOperationException("Choose a key first.");
      if(!TryRegister())
        throw new Win32Exception(Marshal.GetLastWin32Error());
      // Removing first keeps this hotkey in the filter list once, however often it registers.
      Application.RemoveMessageFilter(this);
      Application.AddMessageFilter(this);
    }

    public bool PreFilterMessage(ref Message m) {
      if(!Registered || m.Msg != WM_HOTKEY || m.WParam.ToInt32() != _id)
        return false;
      Pressed(this, EventArgs.Empty);
      return true;
    }

    private bool TryRegister() {
      // MOD_ALT 1, MOD_CONTROL 2, MOD_SHIFT 4, MOD_WIN 8.
      uint modifiers = (_alt ? 1u : 0) | (_control ? 2u : 0) | (_shift ? 4u : 0) | (_windows ? 8u : 0);
      _id = ++_lastId;
      return Registered = RegisterHotKey(_window.Handle, _id, modifiers, (uint) _keyCode);
    }

    // A change while registered takes effect at once. A refused or keyless combination is left
    // unregistered, so that the next Register says why.
    private void Reregister() {
      if(!Registered)
        return;
      UnregisterHotKey(_window.Handle, _id);
      Registered = false;
      if(_keyCode != Keys.None)
        TryRegister();
    }

    [DllImport("user32.dll", SetLastError = true)]
    private static extern bool RegisterHotKey(IntPtr hWnd, int id, uint fsModifiers, uint vk);

    [DllImport("user32.dll", SetLastError = true)]
    private static extern bool UnregisterHotKey(IntPtr hWnd, int id);
  }
}

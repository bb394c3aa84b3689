/*
 * Lets the user pick modifier keys and a key, keeps the choice in one Hotkey and stores it as XML
 * through a DataContractSerializer. Saved XML comes in through SetHotkeyFromXml, which copies it
 * into _hotkey and the controls and registers it. The Set button copies the controls into _hotkey,
 * registers it, then raises HotkeyXmlChanged so the host can read GetHotkeyXml. The hotkey's
 * Pressed event is passed on as HotkeyPressed, with this control as sender.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Xml;
using System.IO;

namespace ClipCycler {
  [DefaultEvent("HotkeyPressed")]
  public partial class HotkeySelector: UserControl {
    private Hotkey _hotkey = new Hotkey();
    private DataContractSerializer _hotkeySerializer = new DataContractSerializer(typeof(Hotkey));

    /// <summary>
    /// Empty delegates let both events be raised without null checks.
    /// </summary>
    public event EventHandler HotkeyPressed = delegate { };
    public event EventHandler HotkeyXmlChanged = delegate { };

    public void SetHotkeyFromXml(string xml) {
      // An empty string leaves the current hotkey and controls as they are.
      if (string.IsNullOrEmpty(xml))
        return;

      var hotkey = ReadSerializedHotkey(xml);
      SetCurrentHotkeyFromSerialized(hotkey);
    }

    public string GetHotkeyXml() {
      return SerializeHotkey();
    }

    private string SerializeHotkey() {
      var stringWriter = new StringWriter();
      XmlTextWriter textWriter = new XmlTextWriter(stringWriter);
      _hotkeySerializer.WriteObject(textWriter, _hotkey);
      return stringWriter.ToString();
    }

    private void SetCurrentHotkeyFromSerialized(Hotkey hotkey) {
      _hotkey.KeyCode = hotkey.KeyCode;
      Key_Combo.SelectedItem = hotkey.KeyCode;

      _hotkey.Control = hotkey.Control;
      Ctrl_Check.Checked = hotkey.Control;

      _hotkey.Alt = hotkey.Alt;
      Alt_Check.Checked = hotkey.Alt;

      _hotkey.Shift = hotkey.Shift;
      Shift_Check.Checked = hotkey.Shift;

      _hotkey.Windows = hotkey.Windows;
      Win_Check.Checked = hotkey.Windows;

      // Registers only once, and never for a KeyCode of None.
      if(!_hotkey.Registered && hotkey.KeyCode != Keys.None)
        _hotkey.Register(this);
    }

    private Hotkey ReadSerializedHotkey(String value) {
      var stringReader = new StringReader(value);
      XmlTextReader xmlTextReader = new XmlTextReader(stringReader);
      // The reader processes no DTD and resolves no external references.
      xmlTextReader.DtdProcessing = DtdProcessing.Prohibit;
      xmlTextReader.XmlResolver = null;
      return (Hotkey) _hotkeySerializer.ReadObject(xmlTextReader);
    }

    public HotkeySelector() {
      InitializeComponent();
      InitKeysComboList();

      _hotkey.Pressed += (obj, e) => HotkeyPressed(this, new EventArgs());
    }

    private void InitKeysComboList() {
      Key_Combo.Items.AddRange(Enum.GetValues(typeof(Keys)).Cast<object>().ToArray());
      // Selects Keys.None, since Enum.GetValues sorts by value and None is 0.
      Key_Combo.SelectedIndex = 0;
    }

    private void HotkeySet(object sender, EventArgs e) {
      _hotkey.Control = Ctrl_Check.Checked;
      _hotkey.Alt = Alt_Check.Checked;
      _hotkey.Shift = Shift_Check.Checked;
      _hotkey.Windows = Win_Check.Checked;
      // The cast works because the items were added as boxed Keys values.
      _hotkey.KeyCode = (Keys) Key_Combo.SelectedItem;
      
      try {
        if(!_hotkey.Registered)
          _hotkey.Register(this);
      } catch(Exception ex) {
        MessageBox.Show(ex.Message, "Could not register key");
      }
      // Raised even when registration failed, so the new choice is still saved.
      HotkeyXmlChanged(this, new EventArgs());
    }
  }
}

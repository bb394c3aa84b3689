using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ClipCycler.Properties;

namespace ClipCycler {
  public class MainForm: Form {
    public MainForm() {
      Text = "ClipCycler";
      ClientSize = new Size(310, 195);
      Bind("Forward", nameof(Settings.Default.ForwardHotkey));
      Bind("Back", nameof(Settings.Default.BackHotkey));
      Bind("Eng/Heb", nameof(Settings.Default.EngHebHotkey));
    }

    // Adds a labelled selector below the others. It is restored from its user setting and saves
    // every hotkey set in it there.
    private void Bind(string label, string setting) {
      var top = 9 + Controls.Count / 2 * 61;
      var selector = new HotkeySelector { Location = new Point(70, top) };
      Controls.Add(new Label { Text = label, AutoSize = true, Location = new Point(12, top + 6) });
      Controls.Add(selector);
      // A saved combination that another selector or program now holds is refused as in HotkeySet,
      // and the program still starts.
      try {
        selector.SetHotkeyFromXml((string) Settings.Default[setting]);
      } catch(Win32Exception ex) {
        MessageBox.Show(ex.Message, "Could not register key");
      }
      selector.HotkeyXmlChanged += (sender, e) => {
        Settings.Default[setting] = selector.GetHotkeyXml();
        Settings.Default.Save();
      };
      selector.HotkeyPressed += (sender, e) => Text = label + " pressed";
    }
  }
}

/*
 * Exercises hotkey selection end to end: building MainForm, restoring selectors from settings,
 * saving through the Set button, and real key presses. Tests reach each selector's Hotkey by
 * reflection and drive its child controls by name, as a user would. Key presses come from an
 * external program and arrive through the message loop, which Press pumps until a handler fires.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using ClipCycler.Properties;
using Xunit;

namespace ClipCycler.Tests {
  // Each test holds combinations of its own: hotkeys stay registered for the whole run.
  public class HotkeyTests {
    public HotkeyTests() {
      // Reset returns the settings to their defaults, so each test starts without hotkeys saved by
      // an earlier one.
      Settings.Default.Reset();
    }

    [Fact]
    public void StartRestoresEachSelectorFromItsSetting() {
      // With default settings, every selector in a fresh form is keyless.
      Assert.All(Selectors(new MainForm()), s => Assert.Equal(Keys.None, HotkeyOf(s).KeyCode));

      // Setting properties on an unregistered Hotkey registers nothing, because Reregister returns
      // early, so Ctrl+B stays free for the form built next.
      var saved = new HotkeySelector();
      HotkeyOf(saved).Control = true;
      HotkeyOf(saved).KeyCode = Keys.B;
      Settings.Default.BackHotkey = saved.GetHotkeyXml();
      // Index 1 is Back, since Bind adds the selectors in Forward, Back, Eng/Heb order.
      var back = Selectors(new MainForm())[1];
      Assert.Equal(Keys.B, ((ComboBox) back.Controls["Key_Combo"]).SelectedItem);
      Assert.True(((CheckBox) back.Controls["Ctrl_Check"]).Checked);
      Assert.True(HotkeyOf(back).Registered);
    }

    [Fact]
    public void RestoringGivesTheSavedHotkeyAndRefusesADtd() {
      var source = new HotkeySelector();
      HotkeyOf(source).Alt = true;
      HotkeyOf(source).KeyCode = Keys.R;
      var target = new HotkeySelector();
      target.SetHotkeyFromXml(source.GetHotkeyXml());
      Assert.Equal(source.GetHotkeyXml(), target.GetHotkeyXml());
      Assert.True(HotkeyOf(target).Registered);

      // Null and empty XML leave the current hotkey as it was, as the next assertion checks.
      target.SetHotkeyFromXml(null);
      target.SetHotkeyFromXml("");
      Assert.Equal(source.GetHotkeyXml(), target.GetHotkeyXml());
      var refused = Assert.Throws<SerializationException>(
        () => target.SetHotkeyFromXml("<!DOCTYPE Hotkey [<!ENTITY e 'x'>]><Hotkey/>"));
      Assert.IsType<XmlException>(refused.InnerException);

      // A keyless saved hotkey restores without registering and without throwing.
      var none = new HotkeySelector();
      none.SetHotkeyFromXml(new HotkeySelector().GetHotkeyXml());
      Assert.False(HotkeyOf(none).Registered);
    }

    [Fact]
    public void HotkeySetWithTheSetButtonIsRestoredAtTheNextStart() {
      var form = new MainForm();
      form.Show();
      var forward = Selectors(form)[0];
      object sender = null;
      forward.HotkeyXmlChanged += (s, e) => sender = s;
      Set(forward, Keys.S);
      Assert.Same(forward, sender);

      // The program's end frees its hotkeys; the next start reads the saved settings.
      HotkeyOf(forward).KeyCode = Keys.None;
      // Reload drops the in-memory values and reads the saved ones, so this shows that the Set
      // button's handler saved Ctrl+Shift+S.
      Settings.Default.Reload();
      var restored = Selectors(new MainForm())[0];
      Assert.Equal(Keys.S, ((ComboBox) restored.Controls["Key_Combo"]).SelectedItem);
      Assert.True(HotkeyOf(restored).Registered);
    }

    [Fact]
    public void PressingASetHotkeyTellsWhichWasPressed() {
      var form = new MainForm();
      form.Show();
      var back = Selectors(form)[1];
      object sender = null;
      back.HotkeyPressed += (s, e) => sender = s;
      Set(back, Keys.P);
      Press("ctrl+shift+p", () => sender != null);
      Assert.Same(back, sender);
      Assert.Equal("Back pressed", form.Text);

      sender = null;
      Set(back, Keys.Q);
      Press("ctrl+shift+q", () => sender != null);
      Assert.Same(back, sender);
      // This throws if moving Back to Q had left Ctrl+Shift+P held, so it checks that the old
      // combination was freed.
      new Hotkey { Control = true, Shift = true, KeyCode = Keys.P }.Register(form);
    }

    [Fact]
    public void RegisterRefusesATakenCombinationOrNoKey() {
      var window = new Control();
      var first = new Hotkey { Windows = true, KeyCode = Keys.T };
      first.Register(window);
      // user32 refuses the same combination for a second Hotkey, and the first one keeps its
      // registration.
      Assert.Throws<Win32Exception>(() => new Hotkey { Windows = true, KeyCode = Keys.T }.Register(window));
      Assert.True(first.Registered);
      Assert.Throws<InvalidOperationException>(() => new Hotkey().Register(window));
    }

    private static HotkeySelector[] Selectors(MainForm form) {
      return form.Controls.OfType<HotkeySelector>().ToArray();
    }

    private static Hotkey HotkeyOf(HotkeySelector selector) {
      // Reads the private field by name; if it were renamed, GetField would return null and
      // GetValue would throw.
      var field = typeof(HotkeySelector).GetField("_hotkey", BindingFlags.NonPublic | BindingFlags.Instance);
      return (Hotkey) field.GetValue(selector);
    }

    // Picks Ctrl+Shift+key and presses Set, as a user does.
    private static void Set(HotkeySelector selector, Keys key) {
      ((CheckBox) selector.Controls["Ctrl_Check"]).Checked = true;
      ((CheckBox) selector.Controls["Shift_Check"]).Checked = true;
      ((ComboBox) selector.Controls["Key_Combo"]).SelectedItem = key;
      ((Button) selector.Controls["Set_Button"]).PerformClick();
    }

    // The stand-in takes a few milliseconds to grab a new hotkey; the press arrives through the
    // message loop.
    private static void Press(string keys, Func<bool> done) {
      Thread.Sleep(200);
      Process.Start("xdotool", "key " + keys).WaitForExit();
      // Pumps messages so WM_HOTKEY reaches the filter, checking done every 10 ms for up to 5
      // seconds; on a timeout, control falls through to the caller's assertions.
      for(var end = DateTime.Now.AddSeconds(5); !done() && DateTime.Now < end; Thread.Sleep(10))
        Application.DoEvents();
    }
  }
}

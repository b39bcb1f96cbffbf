using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace GuardMobile.Tests
{
  /// <summary>
  /// A step that acts on the dialog in front.
  /// </summary>
  public delegate void DialogStep(Form dialog);

  /// <summary>
  /// A condition waited for.
  /// </summary>
  public delegate bool Condition();

  /// <summary>
  /// Answers the program's modal dialogs from a script, one step for each dialog shown: a string
  /// "text>button" types the text into the dialog's text box or picks it from its list, then
  /// clicks the button; a plain string clicks the button or menu item of that text; a DialogStep
  /// does what it says. A dialog shown after the script has run out is closed and noted.
  /// </summary>
  public class Ui : IDisposable
  {
    /// <summary>
    /// "caption: message" of each dialog answered, in order.
    /// </summary>
    public List<string> Seen = new List<string>();

    private Queue<object> steps = new Queue<object>();
    private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
    private Form answered = null;

    public Ui(params object[] script)
    {
      foreach (object step in script)
        this.steps.Enqueue(step);
      this.timer.Interval = 50;
      this.timer.Tick += new EventHandler(this.timer_Tick);
      this.timer.Enabled = true;
    }

    /// <summary>
    /// Whether every step has been taken.
    /// </summary>
    public bool Done
    {
      get { return this.steps.Count == 0; }
    }

    /// <summary>
    /// All that was seen, one line each.
    /// </summary>
    public override string ToString()
    {
      return string.Join("\n", this.Seen.ToArray());
    }

    private void timer_Tick(object sender, EventArgs e)
    {
      if (this.answered != null && !this.answered.Visible)
        this.answered = null;
      Form dialog = null;
      foreach (Form form in Application.OpenForms)
      {
        if (form.Visible && form.Modal)
          dialog = form;
      }
      if (dialog == null || dialog == this.answered)
        return;
      this.answered = dialog;
      FieldInfo message = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
      this.Seen.Add(dialog.Text + ": " + (message == null ? "" : message.GetValue(dialog)));
      if (this.steps.Count == 0)
      {
        this.Seen.Add("(unexpected, closed)");
        dialog.Close();
        return;
      }
      object step = this.steps.Dequeue();
      // Posted, so that a dialog which the step opens is answered by the next tick.
      dialog.BeginInvoke(new MethodInvoker(delegate { Take(dialog, step); }));
    }

    private static void Take(Form dialog, object step)
    {
      if (step is DialogStep)
      {
        ((DialogStep)step)(dialog);
        return;
      }
      string[] parts = ((string)step).Split('>');
      if (parts.Length > 1)
      {
        foreach (Control control in Controls(dialog))
        {
          if (control is TextBox && control.Enabled)
            control.Text = parts[0];
          if (control is ListBox)
            ((ListBox)control).SelectedItem = parts[0];
        }
      }
      Click(dialog, parts[parts.Length - 1]);
    }

    /// <summary>
    /// Clicks the button or menu item of the dialog that has the text.
    /// </summary>
    public static void Click(Form dialog, string text)
    {
      foreach (Control control in Controls(dialog))
      {
        if (control is Button && control.Text == text)
        {
          ((Button)control).PerformClick();
          return;
        }
      }
      if (dialog.Menu != null)
      {
        foreach (MenuItem item in dialog.Menu.MenuItems)
        {
          if (item.Text == text)
          {
            item.PerformClick();
            return;
          }
        }
      }
      throw new ArgumentException("no " + text + " in " + dialog.Text);
    }

    /// <summary>
    /// The controls of a form, nested ones included.
    /// </summary>
    public static List<Control> Controls(Control parent)
    {
      List<Control> all = new List<Control>();
      foreach (Control control in parent.Controls)
      {
        all.Add(control);
        all.AddRange(Controls(control));
      }
      return all;
    }

    /// <summary>
    /// A private field of the form, such as a control.
    /// </summary>
    public static T Field<T>(object form, string name)
    {
      return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    /// <summary>
    /// Clicks a button or menu item held in a private field of the form.
    /// </summary>
    public static void ClickField(object form, string field)
    {
      object item = Field<object>(form, field);
      if (item is MenuItem)
        ((MenuItem)item).PerformClick();
      else
        ((Button)item).PerformClick();
    }

    /// <summary>
    /// Pumps messages until the condition holds, at most the given seconds; says whether it held.
    /// </summary>
    public static bool WaitFor(Condition condition, int seconds)
    {
      DateTime end = DateTime.Now.AddSeconds(seconds);
      while (!condition())
      {
        if (DateTime.Now > end)
          return false;
        Application.DoEvents();
        Thread.Sleep(20);
      }
      return true;
    }

    public void Dispose()
    {
      this.timer.Enabled = false;
      this.timer.Dispose();
    }
  }
}

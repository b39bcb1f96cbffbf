using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using GuardMobile_core;

namespace GuardMobile.Tests
{
  /// <summary>
  /// Each test starts from a program folder without settings and an empty device/, with the
  /// settings loaded as Main loads them, and ends with interception and the timed actions stopped.
  /// </summary>
  public abstract class ProgramTest : IDisposable
  {
    /// <summary>
    /// The folder of the program, where the tests run.
    /// </summary>
    protected static readonly string Folder = Path.GetDirectoryName(typeof(ConfigManager).Assembly.Location);
    protected static readonly string Program = Path.Combine(Folder, "GuardMobile.exe");
    protected static readonly string DeviceFolder = Path.Combine(Folder, "device");


    protected ProgramTest()
    {
      Stop();
      if (Directory.Exists(DeviceFolder))
        Directory.Delete(DeviceFolder, true);
      File.Delete(Path.Combine(Folder, "GuardMobile.cfg"));
      SMSInterceptor.SetFilename(Program);
      ConfigManager.SetApplicationFullname(Program);
      ConfigManager.Load();
    }

    private static void Stop()
    {
      SMSInterceptor.Stop();
      ActionManager.StopWiggleAlarm();
      ActionManager.StopContinousLocate();
    }

    public void Dispose()
    {
      Stop();
    }

    /// <summary>
    /// Opens and shows the main form, answering the unregistered notice, the PIN dialog and the
    /// question whether to register.
    /// </summary>
    protected static GuardMobile Open()
    {
      GuardMobile form;
      using (Ui ui = new Ui("OK", "1234>Enter", "No"))
        form = new GuardMobile();
      form.Show();
      return form;
    }

    /// <summary>
    /// Closes the main form, which disposes it and the dialogs it kept.
    /// </summary>
    protected static void Close(GuardMobile form)
    {
      if (!form.IsDisposed)
        form.Close();
    }

    /// <summary>
    /// Writes a file in device/.
    /// </summary>
    protected static void WriteDevice(string name, string text)
    {
      Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(DeviceFolder, name)));
      File.WriteAllText(Path.Combine(DeviceFolder, name), text);
    }

    /// <summary>
    /// A file in device/; "" when absent.
    /// </summary>
    protected static string ReadDevice(string name)
    {
      string path = Path.Combine(DeviceFolder, name);
      return File.Exists(path) ? File.ReadAllText(path) : "";
    }

    /// <summary>
    /// Starts the program in its own process, as the README's start command does.
    /// </summary>
    protected static Process Launch(string arguments)
    {
      ProcessStartInfo info = new ProcessStartInfo("mono", "GuardMobile.exe " + arguments);
      info.WorkingDirectory = Folder;
      info.UseShellExecute = false;
      info.RedirectStandardError = true;
      return Process.Start(info);
    }

    /// <summary>
    /// Waits for an X window with the title; zero when none comes.
    /// </summary>
    protected static IntPtr WaitForWindow(string title)
    {
      IntPtr window = IntPtr.Zero;
      Ui.WaitFor(delegate { window = GuardMobile.FindWindow(null, title); return window != IntPtr.Zero; }, 20);
      return window;
    }

    /// <summary>
    /// Sends a key press to an X window of another process.
    /// </summary>
    protected static void Key(IntPtr window, string key)
    {
      ProcessStartInfo info = new ProcessStartInfo("xdotool", "key --window " + window + " " + key);
      info.UseShellExecute = false;
      info.RedirectStandardError = true;
      Process.Start(info).WaitForExit();
    }

    /// <summary>
    /// Puts an SMS into the inbox and pumps messages until it has been delivered.
    /// </summary>
    protected static void Receive(string sender, string body)
    {
      string name = Path.Combine("inbox", DateTime.Now.Ticks + ".txt");
      WriteDevice(name, sender + "\n" + body);
      if (!Ui.WaitFor(delegate { return !File.Exists(Path.Combine(DeviceFolder, name)); }, 5))
        throw new TimeoutException("SMS not delivered: " + body);
    }
  }
}

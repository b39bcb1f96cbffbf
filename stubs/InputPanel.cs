// Stand-in for the phone's soft keyboard (Microsoft.WindowsCE.Forms.InputPanel).
using System.ComponentModel;

namespace Microsoft.WindowsCE.Forms
{
  /// <summary>
  /// The soft keyboard; this machine has a real keyboard, so only the flag is kept.
  /// </summary>
  public class InputPanel : Component
  {
    private bool enabled = false;

    /// <summary>
    /// Whether the soft keyboard is shown.
    /// </summary>
    public bool Enabled
    {
      get { return this.enabled; }
      set { this.enabled = value; }
    }
  }
}

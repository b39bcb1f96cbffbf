using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GuardMobile_core
{
  /// <summary>
  /// Translates the program's English texts into the chosen language. A language file holds one
  /// line per text: the English text, "=", the translation.
  /// </summary>
  public class LanguageManager
  {
    private Dictionary<string, string> texts = new Dictionary<string, string>();

    /// <summary>
    /// Loads a language file; null gives English. Lines without "=" are ignored.
    /// </summary>
    public void Load(string filename)
    {
      this.texts.Clear();
      if (filename == null || !File.Exists(filename))
        return;
      foreach (string line in File.ReadAllLines(filename, Encoding.UTF8))
      {
        int separator = line.IndexOf('=');
        if (separator > 0)
          this.texts[line.Substring(0, separator)] = line.Substring(separator + 1);
      }
    }

    /// <summary>
    /// The translation of an English text, or the text itself where the language has none.
    /// </summary>
    public string Translate(string text)
    {
      string translated;
      if (this.texts.TryGetValue(text, out translated))
        return translated;
      return text;
    }
  }
}

/*
 * Carries a file name with an optional display label.
 */
namespace Xompare.Helpers {
  public class NameAndLabel {
    public NameAndLabel(string name) : this(name, null) {
    }

    public NameAndLabel(string name, string label) {
      Name = name;
      Label = label;
    }
    private string m_Name;
    public string Name {
      get { return m_Name; }
      private set { m_Name = value; }
    }

    private string m_Label;
    public string Label {
      get { return m_Label; }
      private set { m_Label = value; }
    }

    /// <summary>
    /// Prefers the label, falls back to the name, and yields an empty string for a null tag;
    /// ('a.xml', '') gives 'a.xml'.
    /// </summary>
    public static string GetSafeName(NameAndLabel tag) {
      return tag == null ? string.Empty : !string.IsNullOrEmpty(tag.Label) ? tag.Label : tag.Name;
    }
  }
}

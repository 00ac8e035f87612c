/*
 * Formats integers as text through one reused SVGText, and registers the first instance in the
 * static s_MenuTools.
 */
using Jet;
using Jet.SVG;

public class MenuTools
{
  public static MenuTools s_MenuTools           = null;

  // SVG Text
  private SVGText m_SVGText = new SVGText();

  /*========================================================================================================
  
  Constructor/destructor
  
  ========================================================================================================*/
  public MenuTools()
  {
    // A second construction logs an error and leaves the first instance registered.
    if(s_MenuTools != null)
    {
      Debug.LogError("s_MenuTools is not null!");
    }
    else
    {
      s_MenuTools = this;
    }
  }


  public string GetFormattedNumber(int number, SVGTextNumberFormat format)
  {
    m_SVGText.SetNumber(number, format);
    // The result is a new string built from the characters of the shared SVGText's text.
    return new string(m_SVGText.GetText().ToCharArray());
  }

}

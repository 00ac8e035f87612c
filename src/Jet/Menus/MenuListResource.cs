using System;
using System.Collections.Generic;
using System.Xml;

namespace Jet.Menus
{
  /// <summary>
  /// The menus' pages, layers and actions, read from an XML list:
  /// &lt;action name page [exit="cancel"]/&gt;,
  /// &lt;layer name svg [class]&gt; with &lt;scrollpanel name [vertical clipbox fullScreen]&gt;
  /// holding &lt;option name action/&gt; (name is the option's SVG id), and
  /// &lt;page name [default="true"]&gt; holding &lt;layer name/&gt;.
  /// </summary>
  public class MenuListResource
  {
    public List<MenuPage>   m_MenuPages = new List<MenuPage>();
    public List<MenuLayer>  m_MenuLayers = new List<MenuLayer>();
    public List<MenuAction> m_MenuActions = new List<MenuAction>();

    private bool            m_Loaded = false;

    public MenuListResource(string filename)
    {
      Load(filename, false);
    }

    public bool IsLoaded()    { return m_Loaded; }

    /// <summary>
    /// Adds another list's pages, layers and actions; the list is read at once, so
    /// spreadOverFrames changes nothing here.
    /// </summary>
    public void Load(string filename, bool spreadOverFrames)
    {
      string text = PlatformUtils.LoadAssetText(filename);
      if(text == null)
      {
        Debug.LogError("Menu list not found: " + filename);
        return;
      }
      XmlDocument doc = new XmlDocument();
      doc.LoadXml(text);

      foreach(XmlElement e in doc.DocumentElement.SelectNodes("action"))
      {
        eMenuAction exit = e.GetAttribute("exit") == "cancel" ? eMenuAction.eAction_Cancel : eMenuAction.eAction_Select;
        m_MenuActions.Add(new MenuAction(e.GetAttribute("name"), e.GetAttribute("page"), exit));
      }

      foreach(XmlElement e in doc.DocumentElement.SelectNodes("layer"))
      {
        string layerClass = e.GetAttribute("class").Length > 0 ? e.GetAttribute("class") : "MenuLayer";
        MenuLayer layer = (MenuLayer)Activator.CreateInstance(Type.GetType("Jet.Menus." + layerClass));
        layer.SetName(e.GetAttribute("name"));
        layer.LoadSVG(e.GetAttribute("svg"));
        foreach(XmlElement p in e.SelectNodes("scrollpanel"))
        {
          MenuScrollPanel panel = new MenuScrollPanel();
          layer.AttachNode(panel);
          panel.SetMenuData(layer, layer.GetSVGResource(), p);
          foreach(XmlElement o in p.SelectNodes("option"))
          {
            MenuOption option = new MenuOption(layer.GetSVGResource().Find(o.GetAttribute("name")), m_MenuActions.Find(a => a.GetName() == o.GetAttribute("action")));
            panel.AttachNode(option);
            panel.AddMenuOption(option);
          }
        }
        m_MenuLayers.Add(layer);
      }

      foreach(XmlElement e in doc.DocumentElement.SelectNodes("page"))
      {
        MenuPage page = new MenuPage(e.GetAttribute("name"), e.GetAttribute("default") == "true");
        foreach(XmlElement l in e.SelectNodes("layer"))   page.AddLayer(m_MenuLayers.Find(layer => layer.GetName() == l.GetAttribute("name")));
        m_MenuPages.Add(page);
      }
      m_Loaded = true;
    }
  }
}

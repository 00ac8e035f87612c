using UnityEngine;
using Jet.Menus;
using Jet.SVG;

/// <summary>
/// The menus' root in the boot scene: the sprite renderer the scene wires in, the texture pages,
/// the dictionary and the menu list, loaded at start from the files its fields name. Each frame
/// it runs and renders the menus.
/// </summary>
public class MenuRoot : MonoBehaviour
{
    static MenuRoot s_Instance = null;

    public SDSSpriteRenderer m_SpriteRenderer;
    public string m_TexturePageList = "SVG/TexturePages";
    public string m_Dictionary = "English";
    public string m_MenuList = "Menus/FrontEnd";

    private TexturePageLoader m_TexturePages = new TexturePageLoader();
    private Menus m_Menus = null;
    private bool m_MenusInitialized = false;

    public static MenuRoot Instance()
    {
        return s_Instance;
    }

    void Awake()
    {
        s_Instance = this;
    }

    void Start()
    {
        new DictionaryManager().LoadDictionary(m_Dictionary);
        m_TexturePages.Load(m_TexturePageList);
        Menus.SetMenusList(m_MenuList);
        m_Menus = new Menus();
    }

    /// <summary>
    /// Tries Instance each frame until it succeeds, then Initialize; from then on Process and
    /// Render, timed into the frame's SVG metrics.
    /// </summary>
    void Update()
    {
        SVGMetrics.Reset();
        if (!m_MenusInitialized && m_Menus.Instance())
        {
            m_Menus.Initialize();
            m_MenusInitialized = true;
        }
        if (m_MenusInitialized)
        {
            SVGMetrics.BeginMenuTimer();
            m_Menus.Process();
            SVGMetrics.EndMenuTimer();
            SVGMetrics.BeginRenderTimer();
            m_Menus.Render(Time.deltaTime);
            SVGMetrics.EndRenderTimer();
        }
    }

    public TexturePageLoader GetTexturePages()
    {
        return m_TexturePages;
    }

    public SDSSpriteRenderer GetSpriteRenderer()
    {
        return m_SpriteRenderer;
    }
}

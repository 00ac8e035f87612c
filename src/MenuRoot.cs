using UnityEngine;
using Jet.SVG;

/// <summary>
/// The menus' root in the boot scene: the sprite renderer the scene wires in, the texture pages
/// and the dictionary, both loaded at start from the files its fields name.
/// </summary>
public class MenuRoot : MonoBehaviour
{
    static MenuRoot s_Instance = null;

    public SDSSpriteRenderer m_SpriteRenderer;
    public string m_TexturePageList = "SVG/TexturePages";
    public string m_Dictionary = "English";

    private TexturePageLoader m_TexturePages = new TexturePageLoader();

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

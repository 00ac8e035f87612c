/*
 * A lazily created singleton component that keeps a list of SVG entities and calls OnGUIRender on
 * each one during Unity's OnGUI pass. Entities are added once and removed on request, and entries
 * that have become null are dropped as the list is walked.
 */
using UnityEngine;

public class OnGUIRenderer : MonoBehaviour 
{
    System.Collections.Generic.List<Jet.SVG.SVGEntity> m_SVGEntities = new System.Collections.Generic.List<Jet.SVG.SVGEntity>();
	
    static OnGUIRenderer s_Instance = null;
	static GameObject s_GO = null;

    void Start () 
    {
	
	}
	
	void Update () 
    {
	
	}

    void OnGUI()
    {
        for( int i = 0; i < m_SVGEntities.Count; ++i )
        {
            // A removal shifts the next entry into index i, so i steps back to visit it.
            if( m_SVGEntities[i] == null )
            {
                DeRegisterItem(m_SVGEntities[i]);
                --i;
                continue;
            }

            m_SVGEntities[i].OnGUIRender();
        }
    }

    public void RegisterEntity( Jet.SVG.SVGEntity item )
    {
        // The Contains check keeps each entity in the list at most once, so it draws once per
        // OnGUI call.
        if( m_SVGEntities.Contains( item ) == false )
            m_SVGEntities.Add( item );
    }

    public void DeRegisterItem( Jet.SVG.SVGEntity item )
    {
        if (m_SVGEntities.Contains(item) == true)
            m_SVGEntities.Remove(item);
    }
    
    public static OnGUIRenderer Instance()
    {
		// The first call creates a GameObject and attaches this component. Later calls return the
		// cached instance, and IsInstanced checks for it without creating one.
		if(s_Instance == null) {
			s_GO = new GameObject("OnGUIRenderer");
            s_Instance = s_GO.AddComponent<OnGUIRenderer>();
		}

		return s_Instance;
    }

	public static bool IsInstanced()
	{
		return s_Instance != null;
	}
}

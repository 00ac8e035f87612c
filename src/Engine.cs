/*
 * Keeps the scene's Engine component in a static field set in Awake and creates a child GameObject
 * named EngineComponents under it; Instance asserts that Awake has already run.
 */
using UnityEngine;

public class Engine : MonoBehaviour
{
    ///--- private data

    // private static singleton 
    private static Engine m_Instance = null;
    private GameObject m_GameObject = null;

    public Engine()
    {

    }

    ///--- public members
    public static Engine Instance()
    {
        Jet.Debug.Assert(m_Instance != null, "Engine not instantiated - have you added it to the scene?");
        return m_Instance;
    }



    public void Awake()
    {
        Jet.Debug.Log("Engine Awake");

        // If a second Engine wakes, it overwrites this reference.
        m_Instance = this;

        m_GameObject = new GameObject("EngineComponents");
        m_GameObject.transform.parent = this.transform;
    }

    public void Start()
    {
        Jet.Debug.Log("Engine Start");
	}

	public void Update()
	{

	}

}

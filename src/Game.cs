using UnityEngine;
using UnityEngine.SceneManagement;

public enum SceneID
{
    eNone,
    eBoot,
    eFrontEnd
}

/// <summary>
/// The start of the program, in the boot scene: holds the scene table, loads sub scenes and
/// hands the frame to the current scene's controller.
/// </summary>
public class Game : MonoBehaviour
{
    static Game s_Instance = null;
    static SceneInfo[] s_Scenes = null;

    private SceneInfo m_CurrentScene = null;

    public static Game Instance()
    {
        return s_Instance;
    }

    public static SceneInfo GetSceneInfo(SceneID scene)
    {
        for (int i = 0; i < s_Scenes.Length; i++)
        {
            if (s_Scenes[i].m_SceneID == scene)
            {
                return s_Scenes[i];
            }
        }
        return null;
    }

    /// <summary>
    /// A sub scene's root object has the scene's file name.
    /// </summary>
    public string GetSubSceneRootName()
    {
        return m_CurrentScene.m_FileName;
    }

    void Awake()
    {
        s_Instance = this;
        s_Scenes = new SceneInfo[]
        {
            new SceneInfo(SceneID.eNone, string.Empty, null),
            new SceneInfo(SceneID.eBoot, "Boot", new BootSceneController()),
            new SceneInfo(SceneID.eFrontEnd, "FrontEnd", new FrontEndSceneController()),
        };
    }

    void Start()
    {
        LoadSubScene(SceneID.eBoot, false);
    }

    /// <summary>
    /// Ends the current scene's controller, unloads that scene unless additive, then loads the
    /// new one and begins its controller.
    /// </summary>
    public void LoadSubScene(SceneID scene, bool additive)
    {
        SceneInfo next = GetSceneInfo(scene);
        if (m_CurrentScene != null)
        {
            m_CurrentScene.m_Controller.End();
            if (!additive)
            {
                SceneManager.UnloadScene(m_CurrentScene.m_FileName);
            }
        }
        Jet.Debug.Log("Game: loading scene " + next.m_FileName);
        m_CurrentScene = next;
        SceneManager.LoadScene(next.m_FileName, LoadSceneMode.Additive);
        next.m_Controller.Begin();
    }

    void Update()
    {
        if (m_CurrentScene != null)
        {
            m_CurrentScene.m_Controller.Process();
        }
    }

    void LateUpdate()
    {
        if (m_CurrentScene != null)
        {
            m_CurrentScene.m_Controller.LateProcess();
        }
    }

    void OnGUI()
    {
        if (m_CurrentScene != null)
        {
            m_CurrentScene.m_Controller.DrawUnityOnGUI();
        }
    }
}

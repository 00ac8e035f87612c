/*
 * Base controller for one sub-scene. Begin resets per-visit state and looks up this scene's info
 * and root object. Process counts calls, and once RequestSceneChange has set a target it asks Game
 * to load that sub-scene on every call until Begin clears the request.
 */
using UnityEngine;

public class SceneController
{
    protected SceneID m_SceneID;
    protected SceneID m_NextScene;

    protected int m_EnterSceneCount;
    protected int m_ProcessCount;

    protected SceneInfo m_SceneInfo;

    protected GameObject m_SceneRoot;

    public SceneController()
    {
    }

    public virtual void Begin()
    {
        // Counts every entry and is never reset, unlike m_ProcessCount.
        m_EnterSceneCount++;
        m_ProcessCount = 0;
        // Begin is the only place the request is cleared.
        m_NextScene = SceneID.eNone;
        m_SceneInfo = Game.GetSceneInfo(m_SceneID);
        m_SceneRoot = GameObject.Find(Game.Instance().GetSubSceneRootName());

    }

    public GameObject GetSceneRoot()
    {
        return m_SceneRoot;
    }

    public virtual void End()
    {
    }

    public virtual void Process()
    {
        m_ProcessCount++;
        if (IsUnloadingScene())
        {
            Game.Instance().LoadSubScene(m_NextScene, false);
        }
    }

    public virtual void LateProcess()
    {
    }

    public virtual bool ShouldShowLoading()
    {
        return IsUnloadingScene();
    }

    public virtual void DrawUnityOnGUI()
    {
    }

    protected void RequestSceneChange(SceneID nextScene)
    {
        // Passing SceneID.eNone cancels a pending change, since IsUnloadingScene compares against
        // it.
        m_NextScene = nextScene;
    }

    protected bool IsUnloadingScene()
    {
        return m_NextScene != SceneID.eNone;
    }
}

/// <summary>
/// The boot scene: asks for the front end on its first tick.
/// </summary>
public class BootSceneController : SceneController
{
    public BootSceneController()
    {
        m_SceneID = SceneID.eBoot;
    }

    public override void Process()
    {
        base.Process();
        if (m_ProcessCount == 1)
        {
            RequestSceneChange(SceneID.eFrontEnd);
        }
    }
}

public class FrontEndSceneController : SceneController
{
    public FrontEndSceneController()
    {
        m_SceneID = SceneID.eFrontEnd;
    }
}

/**
    シーン情報
 */
public class SceneInfo
{
    public SceneID m_SceneID; // SceneIDと名前の対応付け

    public SceneController m_Controller;  // シーン制御クラス.
    public string m_FileName;             // ファイル名.

    /// <summary>
    /// Stores the arguments as given, without any checks.
    /// </summary>
    public SceneInfo(SceneID scene, string fileName, SceneController controller)
    {
        m_SceneID = scene;
        m_FileName = fileName;        
        m_Controller = controller;
    }

    /// <summary>
    /// The file name, not m_SceneID, serves as the identifier returned here.
    /// </summary>
    public string GetID()
    {
        return m_FileName;
    }
}

using UnityEngine;

public class PlatformUtils
{
    /// <summary>
    /// path is under Resources/ and has no extension; null when nothing of that type is there.
    /// </summary>
    public static Object LoadResource(string path, System.Type type)
    {
        return Resources.Load(path, type);
    }

    /// <summary>
    /// The text of a file under the asset manager root, path without its extension; null when missing.
    /// </summary>
    public static string LoadAssetText(string path)
    {
        TextAsset asset = LoadResource(Jet.EngineConfig.ASSET_MANAGER_ROOT + path, typeof(TextAsset)) as TextAsset;
        return asset != null ? asset.text : null;
    }
}

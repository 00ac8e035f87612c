using UnityEngine;

/// <summary>
/// Created on demand by Instance(); plays sound effects from AssetManager/Audio/ on its AudioSource.
/// </summary>
public class AudioManager : MonoBehaviour
{
    static AudioManager s_Instance = null;

    private AudioSource m_Source;

    void Awake()
    {
        m_Source = gameObject.AddComponent<AudioSource>();
    }

    public static AudioManager Instance()
    {
        if (s_Instance == null)
        {
            s_Instance = new GameObject("AudioManager").AddComponent<AudioManager>();
        }
        return s_Instance;
    }

    /// <summary>
    /// An empty name plays nothing.
    /// </summary>
    public void PlaySFX(string name, float volume, bool loop)
    {
        if (string.IsNullOrEmpty(name))
        {
            return;
        }
        m_Source.clip = PlatformUtils.LoadResource(Jet.EngineConfig.ASSET_MANAGER_ROOT + "Audio/" + name, typeof(AudioClip)) as AudioClip;
        m_Source.volume = volume;
        m_Source.loop = loop;
        m_Source.Play();
    }
}

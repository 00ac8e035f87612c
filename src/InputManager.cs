/// <summary>
/// Lazily created shared flag: ConsumeInput marks input as taken and IsInputConsumed reports it to
/// other code, until UnConsumeInput clears it.
/// </summary>
public class InputManager
{
    static InputManager s_Instance = null;
    private bool m_InputConsumed = false;

    private InputManager()
    {
    }

    public static InputManager Instance()
    {
        if (s_Instance == null)
        {
            s_Instance = new InputManager();
        }
        return s_Instance;
    }

    public void ConsumeInput()
    {
        m_InputConsumed = true;
    }

    public void UnConsumeInput()
    {
        m_InputConsumed = false;
    }

    public bool IsInputConsumed()
    {
        return m_InputConsumed;
    }
}

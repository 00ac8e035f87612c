/// <summary>
/// Lazily creates one shared instance that forwards event registration, removal and triggering by
/// string ID to a single CallBackManager, so every caller of Instance shares the same callbacks.
/// The optional data object is handed straight to TriggerCallBack.
/// </summary>
public class EventManager
{
    static EventManager s_Instance = null;
    private CallBackManager m_callBacks = new CallBackManager();

    private EventManager()
    {
    }

    public static EventManager Instance()
    {
        if (s_Instance == null)
        {
            s_Instance = new EventManager();
        }
        return s_Instance;
    }

    public void RegisterForEvent(CallBackManager.CallBackDelegate callBack, string eventID)
    {
        m_callBacks.RegisterForCallBack(callBack, eventID);
    }

    public void DeRegisterForEvent(CallBackManager.CallBackDelegate callBack, string eventID)
    {
        m_callBacks.DeRegisterForCallBack(callBack, eventID);
    }

    public void TriggerEvent(string eventID, object data = null)
    {
        m_callBacks.TriggerCallBack(eventID, data);
    }
}

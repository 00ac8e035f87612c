using System.Collections.Generic;

/// <summary>
/// Callbacks kept per event ID, called in the order they were registered.
/// </summary>
public class CallBackManager
{
    public delegate void CallBackDelegate(object data);

    private Dictionary<string, List<CallBackDelegate>> m_CallBacks = new Dictionary<string, List<CallBackDelegate>>();

    public void RegisterForCallBack(CallBackDelegate callBack, string eventID)
    {
        List<CallBackDelegate> list;
        if (!m_CallBacks.TryGetValue(eventID, out list))
        {
            list = new List<CallBackDelegate>();
            m_CallBacks.Add(eventID, list);
        }
        list.Add(callBack);
    }

    public void DeRegisterForCallBack(CallBackDelegate callBack, string eventID)
    {
        List<CallBackDelegate> list;
        if (m_CallBacks.TryGetValue(eventID, out list))
        {
            list.Remove(callBack);
        }
    }

    public void TriggerCallBack(string eventID, object data)
    {
        List<CallBackDelegate> list;
        if (m_CallBacks.TryGetValue(eventID, out list))
        {
            // A copy, so a callback may deregister itself while the event runs.
            foreach (CallBackDelegate callBack in list.ToArray())
            {
                callBack(data);
            }
        }
    }
}

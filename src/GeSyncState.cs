/// <summary>
/// Counts changes with Touch; Sync reports whether the count equaled the target's, then adopts the
/// target's count.
/// </summary>
public class GeSyncState
{
	private int		m_TimeStamp;

	public GeSyncState()
	{
	}

	public void Reset()
	{
		m_TimeStamp = 0;
	}

	public void Touch()
	{
		m_TimeStamp++;
	}

	public bool Sync( ref GeSyncState target )
	{
		bool	r = (m_TimeStamp == target.m_TimeStamp);

		m_TimeStamp = target.m_TimeStamp;
		return (r);
	}
}

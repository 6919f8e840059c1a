/// <summary>
/// Holds one host's event counts in five severity classes. Init zeroes every count but keeps
/// m_szHostname. AddAll sums the five classes without reading or updating m_dwTotal.
/// </summary>
internal class CEvntLstInfo
{
	#region Member Variables
	public string	m_szHostname;
	public uint		m_dwTotal;
	public uint		m_dwNonRecoverable;
	public uint		m_dwCritical;
	public uint		m_dwWarning;
	public uint		m_dwRecovered;
	public uint		m_dwInformation;
	#endregion

	#region Functions
	public CEvntLstInfo ()
	{
		Init();
	}

	public void Init ()
	{
		m_dwTotal = 0;
		m_dwNonRecoverable = 0;
		m_dwCritical = 0;
		m_dwWarning = 0;
		m_dwRecovered = 0;
		m_dwInformation = 0;
	}

	public uint AddAll()
	{
		return m_dwInformation + m_dwRecovered + m_dwWarning + m_dwCritical + m_dwNonRecoverable;
	}
	#endregion
}

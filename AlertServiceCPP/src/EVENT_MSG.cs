/// <summary>
/// Holds one event message: host, agent address, type, severity, issue and receive times as text
/// and as int GMT values, and trap and dump strings. The copy constructor copies the twelve string
/// fields from msg and leaves nID, tRecvedGMT and tIssuedGMT at zero. A null msg throws.
/// </summary>
internal class EVENT_MSG
{
	#region Member Variables
	public int		nID;
	public string	strHostName;
	public string	strAgentAddress;
	public string	strEventType;
	public string	strSeverity;
	public string	strIssuedTime;
	public string	strRecvdTime;
	public string	strTrapDetail;
	public string	strTrapDescription;
	public string	strTrapTechnicalSupport;
	public string	strTrapShowType;
	public string	strEventDumpBin;
	public string	strEventDumpInterpreted;
	public int		tRecvedGMT;
	public int		tIssuedGMT;
	#endregion

	#region Functions
	public EVENT_MSG(EVENT_MSG msg)
	{
		strHostName = msg.strHostName;
		strAgentAddress = msg.strAgentAddress;
		strEventType = msg.strEventType;
		strSeverity = msg.strSeverity;
		strIssuedTime = msg.strIssuedTime;
		strRecvdTime = msg.strRecvdTime;
		strTrapDetail = msg.strTrapDetail;
		strTrapDescription = msg.strTrapDescription;
		strTrapTechnicalSupport = msg.strTrapTechnicalSupport;
		strTrapShowType = msg.strTrapShowType;
		strEventDumpBin = msg.strEventDumpBin;
		strEventDumpInterpreted = msg.strEventDumpInterpreted;
	}
	#endregion
}

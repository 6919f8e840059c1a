/*
 * Builds MOM custom alerts and inserts them on a computer found by name in the static m_Domain.
 * AddAlertToComputer looks up the computer through the Administration object that both
 * constructors fetch, then builds an alert with a mapped severity. It inserts the alert only when
 * both the lookup and the build return non-null. The constructor that takes a bool also creates a
 * pending alert that the Set methods fill in. With the parameterless constructor that alert stays
 * null and the setters do nothing.
 */
using System;

using Microsoft.EnterpriseManagement.Mom;


namespace AlertServiceCPP
{
	public partial class CreateAlert
	{
		#region Member Variables
		Administration					admin  = null;
		AlertSeverity					defaultSeverity = AlertSeverity.Error;

		CustomAlert						m_tmpNew = null;
		/// <summary>
		/// Shared by every instance. It must be set before AddAlertToComputer, because
		/// GetComputerByName trims it and a null domain throws there.
		/// </summary>
		public static string			m_Domain = null;
		#endregion
		
		#region WMI modeual functions
		public void SetOSMAlertName(string strEventName)
		{
			if(m_tmpNew!=null)
				m_tmpNew.Name = strEventName;
		}
		public void SetOSMAlertSource(string strEventSource)
		{
			if(m_tmpNew!=null)
				m_tmpNew.Source = strEventSource;
		}
		public void SetOSMAlertDescription(string strEventDesc)
		{
			if(m_tmpNew!=null)
				m_tmpNew.Description = strEventDesc;
		}
		public void SetOSMAlertOwner(string strOwner)
		{
			if(m_tmpNew!=null)
				m_tmpNew.Owner = strOwner;
		}
		#endregion

		#region Constructor de-constructor
		/// <summary>
		/// Either value of bPreCreate creates the pending alert.
		/// </summary>
		public CreateAlert(bool bPreCreate)
		{
			
			admin = Administration.GetAdministrationObject();
			m_tmpNew = new CustomAlert();
		}
		public CreateAlert()
		{

			admin = Administration.GetAdministrationObject();
			m_tmpNew = null;
		}
		#endregion

		#region Create alert functions

		public void AddAlertToComputer(string computerName, string alertName, string alertSource, string alertSeverity, string alertDesc)
		{
			Computer SrcComputer = GetComputerByName(m_Domain, computerName);

			if(null != SrcComputer)
			{
				CustomAlert alertObj = BuildNewAlert(alertName, alertSource, alertSeverity, alertDesc);
				if(null != alertObj)
				{
					AddAlert(SrcComputer, alertObj);
				}
			}
		}


		private CustomAlert BuildNewAlert(string alertName, string alertSource, string alertSeverity, string alertDesc)
		{
			CustomAlert newAlert = new CustomAlert();

			newAlert.Name = alertName;
			newAlert.Source = alertSource;			
			newAlert.Description = alertDesc;			
			newAlert.Severity = GetAlertSeverityByName(alertSeverity);
			// Every alert built here starts in the New resolution state.
			newAlert.ResolutionState = AlertResolutionState.New;

			return newAlert;
		}

		/// <summary>
		/// Maps the five event severities that CEvntLstInfo counts to alert severities. Any other
		/// name gives defaultSeverity.
		/// </summary>
		private AlertSeverity GetAlertSeverityByName(string alertSeverity)
		{
			switch(alertSeverity)
			{
				case "NonRecoverable":
					return AlertSeverity.CriticalError;
				case "Critical":
					return AlertSeverity.Error;
				case "Warning":
					return AlertSeverity.Warning;
				case "Recovered":
					return AlertSeverity.Success;
				case "Information":
					return AlertSeverity.Information;
				// defaultSeverity is Error. So an unknown or null name, for example "Major", gives
				// the same severity as "Critical".
				default:
					return defaultSeverity;
			}
		}

		/// <summary>
		/// Hands the alert to the MOM server, which raises it on the computer.
		/// </summary>
		private void AddAlert(Computer computer, CustomAlert alert)
		{
			computer.InsertCustomAlert(alert);
		}
		#endregion

		private Computer GetComputerByName(string computerDomain, string computerName)
		{
			
			
			ComputerQuery computerQuery = admin.GetComputerQueryObject();

			// Both names are trimmed so that surrounding spaces don't spoil the lookup. A null
			// name or domain throws here.
			computerDomain = computerDomain.Trim();
			computerName = computerName.Trim();


			return computerQuery.GetComputerByNameAndDomain(computerName, computerDomain);
			
			 
		}
    }
}

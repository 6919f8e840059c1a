// Stand-in for the MOM 2005 SDK (Microsoft.EnterpriseManagement.Mom). MOM 2005 is a server that
// commands other machines and cannot be had here, so this library keeps what the server would
// hold (its computer groups with their include lists, its computers and their alerts) in one
// XML file, the store, that the environment variable MOM_STORE names. Only the members that
// this project calls are here.
using System;
using System.Collections;
using System.Xml;

namespace Microsoft.EnterpriseManagement.Mom
{
	public enum AlertSeverity
	{
		Success,
		Information,
		Warning,
		Error,
		CriticalError
	}

	public enum AlertResolutionState
	{
		New
	}

	/// <summary>
	/// The connection to the MOM server. Every call reads the store anew, so that what another
	/// administration object or an earlier run wrote is seen.
	/// </summary>
	public class Administration
	{
		private string m_Path;

		/// <summary>
		/// Throws when the store cannot be read, as when MOM is not installed.
		/// </summary>
		public static Administration GetAdministrationObject()
		{
			Administration admin = new Administration();
			admin.m_Path = Environment.GetEnvironmentVariable("MOM_STORE");
			admin.Load();
			return admin;
		}

		public ComputerGroupsCollection GetComputerGroups()
		{
			ComputerGroupsCollection groups = new ComputerGroupsCollection();
			foreach(XmlElement node in Load().SelectNodes("/mom/group"))
				groups.m_Groups.Add(new ComputerGroup(this, node.GetAttribute("name")));
			return groups;
		}

		public ComputerQuery GetComputerQueryObject()
		{
			return new ComputerQuery(this);
		}

		public ManagementServer GetManagementServerObject()
		{
			return new ManagementServer(this);
		}

		internal XmlDocument Load()
		{
			XmlDocument store = new XmlDocument();
			store.Load(m_Path);
			return store;
		}

		internal void Save(XmlDocument store)
		{
			store.Save(m_Path);
		}

		/// <summary>
		/// Adds an element named strName with the given attributes, as name/value pairs, under parent.
		/// </summary>
		internal static void Append(XmlNode parent, string strName, params string[] attributes)
		{
			XmlElement element = parent.OwnerDocument.CreateElement(strName);
			for(int i = 0; i < attributes.Length; i += 2)
				element.SetAttribute(attributes[i], attributes[i + 1]);
			parent.AppendChild(element);
		}

		/// <summary>
		/// The computer's element in the store, or null when the server does not know it.
		/// </summary>
		internal static XmlElement FindComputer(XmlDocument store, string name, string domain)
		{
			foreach(XmlElement node in store.SelectNodes("/mom/computer"))
			{
				if(node.GetAttribute("name") == name && node.GetAttribute("domain") == domain)
					return node;
			}
			return null;
		}
	}

	public class ComputerGroupsCollection
	{
		internal ArrayList m_Groups = new ArrayList();

		public int Count
		{
			get { return m_Groups.Count; }
		}

		public ComputerGroup this[int index]
		{
			get { return (ComputerGroup)m_Groups[index]; }
		}
	}

	/// <summary>
	/// A computer group. Computers added to its include list are written to the store by Update.
	/// </summary>
	public class ComputerGroup
	{
		private Administration m_Admin;
		private ArrayList m_Added = new ArrayList();
		public readonly string Name;

		internal ComputerGroup(Administration admin, string name)
		{
			m_Admin = admin;
			Name = name;
		}

		public void AddComputerToIncludeList(string computerName, string domainName)
		{
			m_Added.Add(new string[] { computerName, domainName });
		}

		public void Update()
		{
			XmlDocument store = m_Admin.Load();
			foreach(XmlElement node in store.SelectNodes("/mom/group"))
			{
				if(node.GetAttribute("name") != Name)
					continue;
				foreach(string[] computer in m_Added)
					Administration.Append(node, "include", "name", computer[0], "domain", computer[1]);
			}
			m_Admin.Save(store);
			m_Added.Clear();
		}
	}

	public class ComputerQuery
	{
		private Administration m_Admin;

		internal ComputerQuery(Administration admin)
		{
			m_Admin = admin;
		}

		/// <summary>
		/// The computer that the server knows by this name and domain, or null.
		/// </summary>
		public Computer GetComputerByNameAndDomain(string name, string domain)
		{
			if(Administration.FindComputer(m_Admin.Load(), name, domain) == null)
				return null;
			return new Computer(m_Admin, name, domain);
		}
	}

	public class Computer
	{
		private Administration m_Admin;
		public readonly string Name;
		public readonly string Domain;

		internal Computer(Administration admin, string name, string domain)
		{
			m_Admin = admin;
			Name = name;
			Domain = domain;
		}

		/// <summary>
		/// Raises the alert on this computer: the store keeps it under the computer.
		/// </summary>
		public void InsertCustomAlert(CustomAlert alert)
		{
			XmlDocument store = m_Admin.Load();
			Administration.Append(Administration.FindComputer(store, Name, Domain), "alert", "name", alert.Name,
				"source", alert.Source, "description", alert.Description, "owner", alert.Owner,
				"severity", alert.Severity.ToString(), "resolutionState", alert.ResolutionState.ToString());
			m_Admin.Save(store);
		}
	}

	public class ManagementServer
	{
		private Administration m_Admin;

		internal ManagementServer(Administration admin)
		{
			m_Admin = admin;
		}

		public void InsertCustomComputer(CustomComputer computer)
		{
			XmlDocument store = m_Admin.Load();
			Administration.Append(store.DocumentElement, "computer", "name", computer.Name, "domain", computer.Domain,
				"id", computer.Id.ToString(), "customData1", computer.CustomData1, "customData2", computer.CustomData2);
			m_Admin.Save(store);
		}
	}

	public class CustomComputer
	{
		public string Name;
		public string Domain;
		public string CustomData1;
		public string CustomData2;
		public Guid Id;
	}

	public class CustomAlert
	{
		public string Name;
		public string Source;
		public string Description;
		public string Owner;
		public AlertSeverity Severity;
		public AlertResolutionState ResolutionState;
	}
}

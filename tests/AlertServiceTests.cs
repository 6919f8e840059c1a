/*
 * Tests the alert service in two ways. One test runs AlertServiceCPP.exe under mono-service and
 * stops it with SIGTERM. Other tests raise alerts through CreateAlert on a small MOM store and
 * read back the alert elements written under each computer. The last test sums CEvntLstInfo's
 * counters.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using AlertServiceCPP;
using Xunit;

namespace Tests
{
	public class AlertServiceTests
	{
		[Fact]
		public void ServiceRunsUnderMonoServiceUntilStopped()
		{
			string lockFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".lock");
			// --no-daemon keeps mono-service in the foreground, so the started process is the
			// service itself.
			ProcessStartInfo info = new ProcessStartInfo("mono-service", "--no-daemon -l:" + lockFile + " \"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AlertServiceCPP.exe") + "\"");
			info.UseShellExecute = false;
			Process service = Process.Start(info);
			// If the process is still running after three seconds, the service did not stop by
			// itself; SIGTERM must then end it within ten seconds.
			Assert.False(service.WaitForExit(3000));
			Process.Start("kill", "-TERM " + service.Id).WaitForExit();
			Assert.True(service.WaitForExit(10000));
		}

		/// <summary>
		/// Raises an alert through CreateAlert on a MOM store that knows web01 in the domain Lab,
		/// and returns the store's alerts as "name|source|description|severity|state" lines.
		/// </summary>
		private string Alert(string computerName, string severity)
		{
			// web01 is in two domains, so the domain prefix on each result line shows which
			// computer got the alert.
			string store = Ui.UseStore("<mom><computer name=\"web01\" domain=\"Lab\" /><computer name=\"web01\" domain=\"Other\" /></mom>");
			// The domain is padded with spaces, as is the name in the first test, and the Lab
			// computer is still expected to match.
			CreateAlert.m_Domain = " Lab ";
			new CreateAlert().AddAlertToComputer(computerName, "Fan failure", "ASM", severity, "Fan 2 stopped");
			XmlDocument mom = new XmlDocument();
			mom.Load(store);
			string alerts = "";
			foreach(XmlElement alert in mom.SelectNodes("//alert"))
			{
				alerts += ((XmlElement)alert.ParentNode).GetAttribute("domain") + ": " + alert.GetAttribute("name") + "|" + alert.GetAttribute("source") + "|"
					+ alert.GetAttribute("description") + "|" + alert.GetAttribute("severity") + "|" + alert.GetAttribute("resolutionState") + "\n";
			}
			return alerts;
		}

		[Fact]
		public void AddAlertToComputerRaisesTheAlertOnAKnownComputer()
		{
			Assert.Equal("Lab: Fan failure|ASM|Fan 2 stopped|Error|New\n", Alert(" web01 ", "Critical"));
		}

		[Fact]
		public void AlertSeverityIsMappedByName()
		{
			Assert.EndsWith("|CriticalError|New\n", Alert("web01", "NonRecoverable"));
			Assert.EndsWith("|Warning|New\n", Alert("web01", "Warning"));
			Assert.EndsWith("|Success|New\n", Alert("web01", "Recovered"));
			Assert.EndsWith("|Information|New\n", Alert("web01", "Information"));
			// A name that isn't mapped, such as Unknown, ends up as Error, the same as Critical.
			Assert.EndsWith("|Error|New\n", Alert("web01", "Unknown"));
		}

		[Fact]
		public void UnknownComputerGetsNoAlert()
		{
			Assert.Equal("", Alert("db01", "Critical"));
		}

		[Fact]
		public void EventCountsAreZeroedAndAddedWithoutTheTotal()
		{
			CEvntLstInfo info = new CEvntLstInfo();
			info.m_dwTotal = 7;
			info.m_dwNonRecoverable = 1;
			info.m_dwCritical = 2;
			info.m_dwWarning = 4;
			info.m_dwRecovered = 8;
			info.m_dwInformation = uint.MaxValue;
			// The total is left out, and the uint sum wraps: 1+2+4+8 is 15, and 15 + uint.MaxValue
			// is 2^32+14, so the result is 14.
			Assert.Equal(14u, info.AddAll());
			info.Init();
			// Init must zero the total as well as the five counters.
			Assert.Equal(0u, info.AddAll() + info.m_dwTotal);
		}
	}
}

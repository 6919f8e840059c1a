using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Discovery_Program;
using Xunit;

namespace Tests
{
	/// <summary>
	/// SNMP hosts on loopback addresses, each a Debian snmpd with its own config: 127.0.0.2 is a
	/// Linux host with the ASM agent installed, 127.0.0.3 a Linux host without it, 127.0.0.4 a
	/// Windows host, and 127.0.0.5 has no agent. The stubs' cmd.exe and snmpscan.exe are put on PATH.
	/// </summary>
	public class SnmpHosts : IDisposable
	{
		private List<Process> agents = new List<Process>();

		public SnmpHosts()
		{
			string stubs = AppDomain.CurrentDomain.BaseDirectory;
			while(!File.Exists(Path.Combine(stubs, "stubs/cmd.exe")))
				stubs = Path.GetDirectoryName(stubs.TrimEnd('/'));
			Environment.SetEnvironmentVariable("PATH", Path.Combine(stubs, "stubs") + ":" + Environment.GetEnvironmentVariable("PATH"));

			Start("127.0.0.2", "Linux agenthost 6.1.0", "override .1.3.6.1.2.1.25.6.3.1.2.1 octet_str \"ASM Agent 1.0\"");
			Start("127.0.0.3", "Linux plainhost 6.1.0", "");
			Start("127.0.0.4", "Hardware: x86 Software: Windows Version 5.2", "");
		}

		private void Start(string address, string sysDescr, string extra)
		{
			string dir = Path.Combine(Path.GetTempPath(), "snmpd-" + address);
			Directory.CreateDirectory(dir);
			File.WriteAllText(Path.Combine(dir, "snmpd.conf"), "agentAddress udp:" + address + ":161\nrocommunity public 127.0.0.0/8\nsysDescr " + sysDescr + "\n" + extra + "\n");
			ProcessStartInfo info = new ProcessStartInfo("snmpd", "-f -C -c " + dir + "/snmpd.conf -I -hrSWInstalledTable -Lf " + dir + "/log");
			info.UseShellExecute = false;
			info.EnvironmentVariables["SNMP_PERSISTENT_DIR"] = dir;
			agents.Add(Process.Start(info));
			DateTime end = DateTime.Now.AddSeconds(10);
			while(!(File.Exists(dir + "/log") && File.ReadAllText(dir + "/log").Contains("NET-SNMP version")) && DateTime.Now < end)
				System.Threading.Thread.Sleep(50);
		}

		public void Dispose()
		{
			foreach(Process agent in agents)
				agent.Kill();
		}
	}

	public class ScanTests : IClassFixture<SnmpHosts>
	{
		private Ui ui = new Ui();

		/// <summary>
		/// Scans from start to end on the Input page and returns the result rows, as "address:
		/// result", once the results page shows.
		/// </summary>
		private string Scan(Form1 form, string start, string end)
		{
			Ui.Enter(form, "Start", start);
			Ui.Enter(form, "End", end);
			Ui.Click(form, "Next");
			Assert.True(Ui.WaitFor(() => Ui.Field<Panel>(form, "DiscoveryResultPanel").Visible, 60));
			Assert.True(Ui.Field<Button>(form, "Previous").Enabled && Ui.Field<Button>(form, "Next").Enabled);
			List<string> rows = new List<string>();
			foreach(ListViewItem item in Ui.Field<ListView>(form, "List").Items)
				rows.Add(item.Text + ": " + item.SubItems[1].Text);
			return string.Join("\n", rows);
		}

		/// <summary>
		/// Form1 reads asmagentps.xml from Application.StartupPath, the folder of the process's
		/// executable, which under the test host is the host's own; so the scan runs in a process
		/// of this assembly, whose folder holds the program and its files.
		/// </summary>
		[Fact]
		public void ScanChecksEachAddressAndAddsTheAgentHostToMom()
		{
			ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tests.exe") + "\"");
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			Process scan = Process.Start(info);
			bool exited = scan.WaitForExit(120000);
			if(!exited)
				scan.Kill();
			string output = scan.StandardOutput.ReadToEnd();
			Assert.True(exited && scan.ExitCode == 0, output);
		}

		public static int Main()
		{
			try
			{
				new ScanTests().ScanInThisProcess();
				return 0;
			}
			catch(Exception e)
			{
				Console.WriteLine(e);
				return 1;
			}
		}

		private void ScanInThisProcess()
		{
			string store = Ui.UseStore(null);
			// As under a debugger on Windows: the scan thread may touch the controls only
			// through the form's own thread.
			Control.CheckForIllegalCrossThreadCalls = true;
			ui.Run(() =>
			{
				Form1 form = Ui.OpenInputPage();
				Assert.Equal("127.0.0.2: Succeed\n" +
					"127.0.0.3: It has no ASM agents installed.\n" +
					"127.0.0.4: It is Windows operating system.\n" +
					"127.0.0.5: It doesn't have SNMP properly installed and running, or you inputted incorrect community string.",
					Scan(form, "127.0.0.5", "127.0.0.2"));
				Ui.Click(form, "Next");
				Assert.Equal("Finish", Ui.Page(form));
				Ui.Click(form, "Previous");
				Ui.Click(form, "Previous");

				Assert.Equal("127.255.255.255: It cannot be contacted.", Scan(form, "127.255.255.255", "127.255.255.255"));
				Ui.Click(form, "Previous");
				Assert.Equal("127.0.0.2: It already exists in the MOM environment.", Scan(form, "127.0.0.2", "127.0.0.2"));
				Ui.Click(form, "Previous");

				// Without snmpscan.exe the SNMP walk throws: the host fails and the scan still ends.
				string path = Environment.GetEnvironmentVariable("PATH");
				Environment.SetEnvironmentVariable("PATH", "/usr/bin:/bin");
				Ui.Field<CheckBox>(form, "CheckPing").Checked = false;
				Assert.Equal("127.0.0.2: Fail", Scan(form, "127.0.0.2", "127.0.0.2"));
				Environment.SetEnvironmentVariable("PATH", path);
				Ui.Click(form, "Previous");

				// Cancel during a scan closes the window, and the scan stops with it, so this
				// process ends.
				Ui.Enter(form, "Start", "127.0.0.3");
				Ui.Enter(form, "End", "127.0.0.5");
				Ui.Click(form, "Next");
				Assert.True(Ui.WaitFor(() => Ui.Field<Label>(form, "ProcessStatus").Text == "Processing 127.0.0.3", 10));
				Ui.Click(form, "Cancel");
			});
			XmlDocument mom = new XmlDocument();
			mom.Load(store);
			XmlNodeList computers = mom.SelectNodes("/mom/computer[@domain='Unknown']");
			XmlNodeList members = mom.SelectNodes("/mom/group[@name='Alririo Gartato Servers']/include");
			Assert.Equal(1, computers.Count);
			Assert.Equal(1, members.Count);
			Assert.Equal(((XmlElement)computers[0]).GetAttribute("name"), ((XmlElement)members[0]).GetAttribute("name"));
			Assert.Empty(ui.Shown);
		}
	}
}

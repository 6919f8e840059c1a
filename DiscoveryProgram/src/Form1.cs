/*
 * Runs a wizard that scans a range of IPv4 addresses and registers each address that passes
 * optional checks as a custom computer with MOM. Main first confirms that the server is reachable
 * and has a computer group with a fixed name. Next_Click and Previous_Click move between pages,
 * and the current page is known only by which left-panel label is painted DarkBlue. Starting a
 * scan runs ScanTarget on a background thread; it orders the two ends and hands each address to
 * AddComputer, directly for a single address or through ScanNet for a range. AddComputer stops at
 * the first check that fails and adds one result row per address, while successes are inserted
 * into MOM and then added to the group by AddtoGroup. The scan thread changes controls only
 * through RunOnForm, bCancel stops it, and a WM_MSG handled in DefWndProc switches the form to the
 * results page when it ends.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.Net;
using Microsoft.EnterpriseManagement.Mom;

namespace Discovery_Program
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// WM_USER starts the range of private window messages, so WM_MSG is 0x400 + 101 = 0x465,
		/// the one message DefWndProc reacts to.
		/// </summary>
		public const int WM_USER = 0x0400;
		public const int WM_MSG = WM_USER + 101;

		/// <summary>
		/// Delivers Msg to this form's window procedure on the form's own thread and waits until
		/// it has been handled, as User32's SendMessage does.
		/// </summary>
		private int SendMessage(IntPtr hWnd, uint Msg, uint wParam, uint lParam)
		{
			// Message is a struct, and the anonymous method captures m itself rather than a copy,
			// so the Result that WndProc writes is what the return reads; when bCancel stops the
			// delegate, Result stays at the zero that Message.Create sets.
			Message m = Message.Create(hWnd, (int)Msg, (IntPtr)wParam, (IntPtr)lParam);
			RunOnForm(delegate { WndProc(ref m); });
			return (int)m.Result;
		}

		/// <summary>
		/// The form's window handle, read on the form's own thread when a scan starts, so that
		/// the scan thread can address its completion message without touching the form.
		/// </summary>
		private IntPtr hWndForm;

		/// <summary>
		/// Set by Cancel. A running scan then stops before its next address and leaves the
		/// disposed controls alone.
		/// </summary>
		private volatile bool bCancel = false;

		/// <summary>
		/// Runs method on the form's own thread, which owns the controls, and waits until it has
		/// run. The scan thread changes the controls only through here, and not at all once
		/// Cancel has disposed them.
		/// </summary>
		private void RunOnForm(MethodInvoker method)
		{
			// Invoke blocks the scan thread until the form's message loop has run method, so rows
			// and status text appear in the order the scan produces them.
			if(bCancel==false)
				Invoke(method);
		}

		/// <summary>
		/// Adds a row with the address and its result to the list, on the form's own thread.
		/// </summary>
		private void AddResult(String strIP, String strResult)
		{
			// Details view is needed for the second-column result text to show.
			RunOnForm(delegate
			{
				List.View = View.Details;
				// Items.Add returns the new row with the address as its first column, and
				// SubItems.Add puts the result text in the second column.
				List.Items.Add(strIP).SubItems.Add(strResult);
			});
		}
		/// <summary>
		/// These native calls run on the scan thread and block it until they return; AddComputer
		/// uses only their bool results to choose which row to write.
		/// </summary>
		[DllImport("snmpscan.dll")]
		public static extern bool IsLinuxSys(String IP,String strCommunity);
		[DllImport("snmpscan.dll")]
		public static extern bool IsWindowsSys(String IP,String strCommunity);
		
		/// <summary>
		/// Introduction, InputIPAddress, DiscoveryResult and Finish are the left-panel step labels
		/// whose DarkBlue background marks the current page, and StatusPanel, InputPanel,
		/// ProgressPanel, DiscoveryResultPanel and FinishPanel share one place on the right panel
		/// and are shown one at a time.
		/// </summary>
		private System.Windows.Forms.Panel TopPanel;
		private System.Windows.Forms.Panel LeftPanel;
		private System.Windows.Forms.Panel RightPanel;
		private System.Windows.Forms.Button Previous;
		private System.Windows.Forms.Button Next;
		private System.Windows.Forms.Button Cancel;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label Introduction;
		private System.Windows.Forms.Label InputIPAddress;
		private System.Windows.Forms.Label DiscoveryResult;
		private System.Windows.Forms.Label Finish;
		private System.Windows.Forms.Label Status;
		private System.Windows.Forms.Label ToDoLabel;
		private System.Windows.Forms.Panel InputPanel;
		private System.Windows.Forms.Panel ProgressPanel;
		private System.Windows.Forms.Label ProgressLabel;
		private System.Windows.Forms.Panel FinishPanel;
		private System.Windows.Forms.RadioButton DisNextRadio;
		private System.Windows.Forms.CheckBox CheckPing;
		private System.Windows.Forms.CheckBox CheckLinux;
		private System.Windows.Forms.CheckBox CheckASMAgent;
		private System.Windows.Forms.Label InputDes;
		private System.Windows.Forms.Label FinishDes;
		private System.Windows.Forms.Label DiscoveryDes;
		private System.Windows.Forms.Panel StatusPanel;
		private System.Windows.Forms.Label StatusDes;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.RadioButton ExitRadio;
		private System.Windows.Forms.Label NoteLabel;
		private System.Windows.Forms.Label Note;
		private System.Windows.Forms.Label community;
		private System.Windows.Forms.TextBox SNMP;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.Label title;
		private System.Windows.Forms.Panel DiscoveryResultPanel;
		private System.Windows.Forms.ListView List;
		private System.Windows.Forms.ColumnHeader IPAddress;
		private System.Windows.Forms.ColumnHeader DiscoverResults;
		private System.Windows.Forms.Label StartLabel;
		private System.Windows.Forms.Label EndLabel;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Panel StartIpPanel;
		private System.Windows.Forms.TextBox Start1;
		private System.Windows.Forms.TextBox Start2;
		private System.Windows.Forms.TextBox Start3;
		private System.Windows.Forms.TextBox Start4;
		private System.Windows.Forms.Label ProcessStatus;
		private System.Windows.Forms.TextBox End1;
		private System.Windows.Forms.TextBox End3;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.TextBox End2;
		private System.Windows.Forms.TextBox End4;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Panel EndIpPanel;
		private System.Windows.Forms.Label Start1Dot;
		private System.Windows.Forms.Label Start2Dot;
		private System.Windows.Forms.Label Start3Dot;
		private System.Windows.Forms.Label End1Dot;
		private System.Windows.Forms.Label End2Dot;
		private System.Windows.Forms.Label End3Dot;
		private System.Windows.Forms.Label DisNote;
		private System.Windows.Forms.Label DiscoveryNote;
		private System.ComponentModel.Container components = null;

		public Form1()
		{
			InitializeComponent();
			// Painting Introduction DarkBlue selects the first page, and the if-else chain in
			// Next_Click and Previous_Click reads this color to find the page.
			this.Introduction.BackColor = Color.DarkBlue;
			this.Introduction.ForeColor = Color.White;
			this.title.Text = "Introduction";
			this.Status.Text = "Introduction";
			this.StatusDes.Text = "This program enables you to add Gartato servers running Linux to MOM 2005. For Gartato servers running Windows, use the native discovery process of MOM 2005.";
			this.ToDoLabel.Text = "To begin the Discovery process, click \"Next\"";
			this.Previous.Enabled = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
			this.TopPanel = new System.Windows.Forms.Panel();
			this.title = new System.Windows.Forms.Label();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.LeftPanel = new System.Windows.Forms.Panel();
			this.Finish = new System.Windows.Forms.Label();
			this.DiscoveryResult = new System.Windows.Forms.Label();
			this.InputIPAddress = new System.Windows.Forms.Label();
			this.Introduction = new System.Windows.Forms.Label();
			this.RightPanel = new System.Windows.Forms.Panel();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.ToDoLabel = new System.Windows.Forms.Label();
			this.Status = new System.Windows.Forms.Label();
			this.StatusPanel = new System.Windows.Forms.Panel();
			this.StatusDes = new System.Windows.Forms.Label();
			this.FinishPanel = new System.Windows.Forms.Panel();
			this.FinishDes = new System.Windows.Forms.Label();
			this.ExitRadio = new System.Windows.Forms.RadioButton();
			this.DisNextRadio = new System.Windows.Forms.RadioButton();
			this.InputPanel = new System.Windows.Forms.Panel();
			this.EndLabel = new System.Windows.Forms.Label();
			this.StartLabel = new System.Windows.Forms.Label();
			this.SNMP = new System.Windows.Forms.TextBox();
			this.community = new System.Windows.Forms.Label();
			this.Note = new System.Windows.Forms.Label();
			this.NoteLabel = new System.Windows.Forms.Label();
			this.InputDes = new System.Windows.Forms.Label();
			this.CheckPing = new System.Windows.Forms.CheckBox();
			this.CheckLinux = new System.Windows.Forms.CheckBox();
			this.CheckASMAgent = new System.Windows.Forms.CheckBox();
			this.EndIpPanel = new System.Windows.Forms.Panel();
			this.panel5 = new System.Windows.Forms.Panel();
			this.End1 = new System.Windows.Forms.TextBox();
			this.End1Dot = new System.Windows.Forms.Label();
			this.End2 = new System.Windows.Forms.TextBox();
			this.End2Dot = new System.Windows.Forms.Label();
			this.End3 = new System.Windows.Forms.TextBox();
			this.End4 = new System.Windows.Forms.TextBox();
			this.End3Dot = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.StartIpPanel = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.Start1 = new System.Windows.Forms.TextBox();
			this.Start1Dot = new System.Windows.Forms.Label();
			this.Start2 = new System.Windows.Forms.TextBox();
			this.Start2Dot = new System.Windows.Forms.Label();
			this.Start3 = new System.Windows.Forms.TextBox();
			this.Start4 = new System.Windows.Forms.TextBox();
			this.Start3Dot = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.DiscoveryResultPanel = new System.Windows.Forms.Panel();
			this.DiscoveryNote = new System.Windows.Forms.Label();
			this.DisNote = new System.Windows.Forms.Label();
			this.List = new System.Windows.Forms.ListView();
			this.IPAddress = new System.Windows.Forms.ColumnHeader();
			this.DiscoverResults = new System.Windows.Forms.ColumnHeader();
			this.ProgressPanel = new System.Windows.Forms.Panel();
			this.ProcessStatus = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.DiscoveryDes = new System.Windows.Forms.Label();
			this.ProgressLabel = new System.Windows.Forms.Label();
			this.Previous = new System.Windows.Forms.Button();
			this.Next = new System.Windows.Forms.Button();
			this.Cancel = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.TopPanel.SuspendLayout();
			this.LeftPanel.SuspendLayout();
			this.RightPanel.SuspendLayout();
			this.StatusPanel.SuspendLayout();
			this.FinishPanel.SuspendLayout();
			this.InputPanel.SuspendLayout();
			this.EndIpPanel.SuspendLayout();
			this.panel5.SuspendLayout();
			this.StartIpPanel.SuspendLayout();
			this.panel4.SuspendLayout();
			this.DiscoveryResultPanel.SuspendLayout();
			this.ProgressPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// TopPanel
			// 
			this.TopPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.TopPanel.Controls.Add(this.title);
			this.TopPanel.Controls.Add(this.pictureBox2);
			this.TopPanel.Location = new System.Drawing.Point(0, 0);
			this.TopPanel.Name = "TopPanel";
			this.TopPanel.Size = new System.Drawing.Size(616, 88);
			this.TopPanel.TabIndex = 1;
			// 
			// title
			// 
			this.title.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.title.Location = new System.Drawing.Point(64, 32);
			this.title.Name = "title";
			this.title.Size = new System.Drawing.Size(392, 24);
			this.title.TabIndex = 1;
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(8, 16);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(48, 48);
			this.pictureBox2.TabIndex = 0;
			this.pictureBox2.TabStop = false;
			// 
			// LeftPanel
			// 
			this.LeftPanel.Controls.Add(this.Finish);
			this.LeftPanel.Controls.Add(this.DiscoveryResult);
			this.LeftPanel.Controls.Add(this.InputIPAddress);
			this.LeftPanel.Controls.Add(this.Introduction);
			this.LeftPanel.Location = new System.Drawing.Point(0, 88);
			this.LeftPanel.Name = "LeftPanel";
			this.LeftPanel.Size = new System.Drawing.Size(136, 432);
			this.LeftPanel.TabIndex = 2;
			// 
			// Finish
			// 
			this.Finish.Location = new System.Drawing.Point(0, 88);
			this.Finish.Name = "Finish";
			this.Finish.Size = new System.Drawing.Size(136, 16);
			this.Finish.TabIndex = 3;
			this.Finish.Text = "   Finish";
			// 
			// DiscoveryResult
			// 
			this.DiscoveryResult.Location = new System.Drawing.Point(0, 64);
			this.DiscoveryResult.Name = "DiscoveryResult";
			this.DiscoveryResult.Size = new System.Drawing.Size(136, 16);
			this.DiscoveryResult.TabIndex = 2;
			this.DiscoveryResult.Text = "   Discovery Results";
			// 
			// InputIPAddress
			// 
			this.InputIPAddress.Location = new System.Drawing.Point(0, 40);
			this.InputIPAddress.Name = "InputIPAddress";
			this.InputIPAddress.Size = new System.Drawing.Size(136, 16);
			this.InputIPAddress.TabIndex = 1;
			this.InputIPAddress.Text = "   Input IP Address";
			// 
			// Introduction
			// 
			this.Introduction.Location = new System.Drawing.Point(0, 16);
			this.Introduction.Name = "Introduction";
			this.Introduction.Size = new System.Drawing.Size(136, 16);
			this.Introduction.TabIndex = 0;
			this.Introduction.Text = "   Introduction";
			// 
			// RightPanel
			// 
			this.RightPanel.Controls.Add(this.pictureBox3);
			this.RightPanel.Controls.Add(this.ToDoLabel);
			this.RightPanel.Controls.Add(this.Status);
			this.RightPanel.Controls.Add(this.StatusPanel);
			this.RightPanel.Controls.Add(this.FinishPanel);
			this.RightPanel.Controls.Add(this.InputPanel);
			this.RightPanel.Controls.Add(this.DiscoveryResultPanel);
			this.RightPanel.Controls.Add(this.ProgressPanel);
			this.RightPanel.Location = new System.Drawing.Point(136, 88);
			this.RightPanel.Name = "RightPanel";
			this.RightPanel.Size = new System.Drawing.Size(480, 376);
			this.RightPanel.TabIndex = 3;
			// 
			// pictureBox3
			// 
			this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
			this.pictureBox3.Location = new System.Drawing.Point(16, 64);
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.Size = new System.Drawing.Size(352, 8);
			this.pictureBox3.TabIndex = 126;
			this.pictureBox3.TabStop = false;
			// 
			// ToDoLabel
			// 
			this.ToDoLabel.Location = new System.Drawing.Point(8, 344);
			this.ToDoLabel.Name = "ToDoLabel";
			this.ToDoLabel.Size = new System.Drawing.Size(264, 32);
			this.ToDoLabel.TabIndex = 3;
			// 
			// Status
			// 
			this.Status.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.Status.ForeColor = System.Drawing.Color.Black;
			this.Status.Location = new System.Drawing.Point(16, 40);
			this.Status.Name = "Status";
			this.Status.Size = new System.Drawing.Size(328, 16);
			this.Status.TabIndex = 0;
			this.Status.Text = "Introduction";
			// 
			// StatusPanel
			// 
			this.StatusPanel.Controls.Add(this.StatusDes);
			this.StatusPanel.Location = new System.Drawing.Point(16, 80);
			this.StatusPanel.Name = "StatusPanel";
			this.StatusPanel.Size = new System.Drawing.Size(312, 64);
			this.StatusPanel.TabIndex = 11;
			// 
			// StatusDes
			// 
			this.StatusDes.Location = new System.Drawing.Point(0, 8);
			this.StatusDes.Name = "StatusDes";
			this.StatusDes.Size = new System.Drawing.Size(296, 40);
			this.StatusDes.TabIndex = 0;
			// 
			// FinishPanel
			// 
			this.FinishPanel.Controls.Add(this.FinishDes);
			this.FinishPanel.Controls.Add(this.ExitRadio);
			this.FinishPanel.Controls.Add(this.DisNextRadio);
			this.FinishPanel.Location = new System.Drawing.Point(16, 88);
			this.FinishPanel.Name = "FinishPanel";
			this.FinishPanel.Size = new System.Drawing.Size(400, 72);
			this.FinishPanel.TabIndex = 10;
			this.FinishPanel.Visible = false;
			// 
			// FinishDes
			// 
			this.FinishDes.Location = new System.Drawing.Point(0, 0);
			this.FinishDes.Name = "FinishDes";
			this.FinishDes.Size = new System.Drawing.Size(272, 16);
			this.FinishDes.TabIndex = 2;
			this.FinishDes.Text = "What do you want to do next?";
			// 
			// ExitRadio
			// 
			this.ExitRadio.Location = new System.Drawing.Point(0, 48);
			this.ExitRadio.Name = "ExitRadio";
			this.ExitRadio.Size = new System.Drawing.Size(240, 16);
			this.ExitRadio.TabIndex = 1;
			this.ExitRadio.Text = "Exit the application";
			// 
			// DisNextRadio
			// 
			this.DisNextRadio.Checked = true;
			this.DisNextRadio.Location = new System.Drawing.Point(0, 24);
			this.DisNextRadio.Name = "DisNextRadio";
			this.DisNextRadio.Size = new System.Drawing.Size(240, 16);
			this.DisNextRadio.TabIndex = 0;
			this.DisNextRadio.TabStop = true;
			this.DisNextRadio.Text = "Start a new discovery process";
			// 
			// InputPanel
			// 
			this.InputPanel.Controls.Add(this.EndLabel);
			this.InputPanel.Controls.Add(this.StartLabel);
			this.InputPanel.Controls.Add(this.SNMP);
			this.InputPanel.Controls.Add(this.community);
			this.InputPanel.Controls.Add(this.Note);
			this.InputPanel.Controls.Add(this.NoteLabel);
			this.InputPanel.Controls.Add(this.InputDes);
			this.InputPanel.Controls.Add(this.CheckPing);
			this.InputPanel.Controls.Add(this.CheckLinux);
			this.InputPanel.Controls.Add(this.CheckASMAgent);
			this.InputPanel.Controls.Add(this.EndIpPanel);
			this.InputPanel.Controls.Add(this.StartIpPanel);
			this.InputPanel.Location = new System.Drawing.Point(16, 80);
			this.InputPanel.Name = "InputPanel";
			this.InputPanel.Size = new System.Drawing.Size(400, 264);
			this.InputPanel.TabIndex = 8;
			this.InputPanel.Visible = false;
			// 
			// EndLabel
			// 
			this.EndLabel.Location = new System.Drawing.Point(200, 40);
			this.EndLabel.Name = "EndLabel";
			this.EndLabel.Size = new System.Drawing.Size(64, 16);
			this.EndLabel.TabIndex = 145;
			this.EndLabel.Text = "End:";
			// 
			// StartLabel
			// 
			this.StartLabel.Location = new System.Drawing.Point(0, 40);
			this.StartLabel.Name = "StartLabel";
			this.StartLabel.Size = new System.Drawing.Size(64, 16);
			this.StartLabel.TabIndex = 131;
			this.StartLabel.Text = "Start:";
			// 
			// SNMP
			// 
			this.SNMP.Location = new System.Drawing.Point(144, 232);
			this.SNMP.Name = "SNMP";
			this.SNMP.Size = new System.Drawing.Size(88, 20);
			this.SNMP.TabIndex = 20;
			this.SNMP.Text = "public";
			// 
			// community
			// 
			this.community.Location = new System.Drawing.Point(0, 232);
			this.community.Name = "community";
			this.community.Size = new System.Drawing.Size(136, 16);
			this.community.TabIndex = 111;
			this.community.Text = "SNMP community string:";
			// 
			// Note
			// 
			this.Note.Location = new System.Drawing.Point(0, 176);
			this.Note.Name = "Note";
			this.Note.Size = new System.Drawing.Size(360, 40);
			this.Note.TabIndex = 101;
			this.Note.Text = "If the discovered computer has SNMP installed and running, Discovery Program can verify if it is Linux based system and if it has ASM agent installed.";
			// 
			// NoteLabel
			// 
			this.NoteLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.NoteLabel.Location = new System.Drawing.Point(0, 160);
			this.NoteLabel.Name = "NoteLabel";
			this.NoteLabel.Size = new System.Drawing.Size(72, 16);
			this.NoteLabel.TabIndex = 92;
			this.NoteLabel.Text = "NOTE";
			// 
			// InputDes
			// 
			this.InputDes.Location = new System.Drawing.Point(0, 8);
			this.InputDes.Name = "InputDes";
			this.InputDes.Size = new System.Drawing.Size(216, 16);
			this.InputDes.TabIndex = 81;
			this.InputDes.Text = "Specify a starting and ending addresses";
			// 
			// CheckPing
			// 
			this.CheckPing.Checked = true;
			this.CheckPing.CheckState = System.Windows.Forms.CheckState.Checked;
			this.CheckPing.Location = new System.Drawing.Point(0, 104);
			this.CheckPing.Name = "CheckPing";
			this.CheckPing.Size = new System.Drawing.Size(304, 16);
			this.CheckPing.TabIndex = 17;
			this.CheckPing.Text = "Verify discovered computer can be contacted";
			// 
			// CheckLinux
			// 
			this.CheckLinux.Checked = true;
			this.CheckLinux.CheckState = System.Windows.Forms.CheckState.Checked;
			this.CheckLinux.Location = new System.Drawing.Point(0, 120);
			this.CheckLinux.Name = "CheckLinux";
			this.CheckLinux.Size = new System.Drawing.Size(304, 16);
			this.CheckLinux.TabIndex = 18;
			this.CheckLinux.Text = "Verify discovered computer is Linux platform based";
			// 
			// CheckASMAgent
			// 
			this.CheckASMAgent.Checked = true;
			this.CheckASMAgent.CheckState = System.Windows.Forms.CheckState.Checked;
			this.CheckASMAgent.Location = new System.Drawing.Point(0, 136);
			this.CheckASMAgent.Name = "CheckASMAgent";
			this.CheckASMAgent.Size = new System.Drawing.Size(304, 16);
			this.CheckASMAgent.TabIndex = 19;
			this.CheckASMAgent.Text = "Verify discovered computer has ASM agent installed";
			// 
			// EndIpPanel
			// 
			this.EndIpPanel.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.EndIpPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.EndIpPanel.Controls.Add(this.panel5);
			this.EndIpPanel.Controls.Add(this.label17);
			this.EndIpPanel.Controls.Add(this.label18);
			this.EndIpPanel.Controls.Add(this.label19);
			this.EndIpPanel.Location = new System.Drawing.Point(202, 57);
			this.EndIpPanel.Name = "EndIpPanel";
			this.EndIpPanel.Size = new System.Drawing.Size(176, 24);
			this.EndIpPanel.TabIndex = 8;
			// 
			// panel5
			// 
			this.panel5.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel5.Controls.Add(this.End1);
			this.panel5.Controls.Add(this.End1Dot);
			this.panel5.Controls.Add(this.End2);
			this.panel5.Controls.Add(this.End2Dot);
			this.panel5.Controls.Add(this.End3);
			this.panel5.Controls.Add(this.End4);
			this.panel5.Controls.Add(this.End3Dot);
			this.panel5.Location = new System.Drawing.Point(-2, -2);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(176, 24);
			this.panel5.TabIndex = 16;
			// 
			// End1
			// 
			this.End1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.End1.Location = new System.Drawing.Point(0, 1);
			this.End1.MaxLength = 3;
			this.End1.Name = "End1";
			this.End1.Size = new System.Drawing.Size(32, 13);
			this.End1.TabIndex = 13;
			this.End1.Text = "";
			this.End1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.End1.TextChanged += new System.EventHandler(this.End1_TextChanged);
			this.End1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.End1_KeyPress);
			this.End1.LostFocus += new System.EventHandler(this.End1_LostFocus);
			// 
			// End1Dot
			// 
			this.End1Dot.Location = new System.Drawing.Point(37, 8);
			this.End1Dot.Name = "End1Dot";
			this.End1Dot.Size = new System.Drawing.Size(8, 8);
			this.End1Dot.TabIndex = 142;
			this.End1Dot.Text = ".";
			this.End1Dot.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// End2
			// 
			this.End2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.End2.Location = new System.Drawing.Point(48, 1);
			this.End2.MaxLength = 3;
			this.End2.Name = "End2";
			this.End2.Size = new System.Drawing.Size(32, 13);
			this.End2.TabIndex = 14;
			this.End2.Text = "";
			this.End2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.End2.TextChanged += new System.EventHandler(this.End2_TextChanged);
			this.End2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.End2_KeyPress);
			// 
			// End2Dot
			// 
			this.End2Dot.Location = new System.Drawing.Point(85, 8);
			this.End2Dot.Name = "End2Dot";
			this.End2Dot.Size = new System.Drawing.Size(8, 8);
			this.End2Dot.TabIndex = 153;
			this.End2Dot.Text = ".";
			this.End2Dot.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// End3
			// 
			this.End3.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.End3.Location = new System.Drawing.Point(96, 1);
			this.End3.MaxLength = 3;
			this.End3.Name = "End3";
			this.End3.Size = new System.Drawing.Size(32, 13);
			this.End3.TabIndex = 15;
			this.End3.Text = "";
			this.End3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.End3.TextChanged += new System.EventHandler(this.End3_TextChanged);
			this.End3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.End3_KeyPress);
			// 
			// End4
			// 
			this.End4.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.End4.Location = new System.Drawing.Point(139, 1);
			this.End4.MaxLength = 3;
			this.End4.Name = "End4";
			this.End4.Size = new System.Drawing.Size(32, 13);
			this.End4.TabIndex = 16;
			this.End4.Text = "";
			this.End4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.End4.TextChanged += new System.EventHandler(this.End4_TextChanged);
			this.End4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.End4_KeyPress);
			// 
			// End3Dot
			// 
			this.End3Dot.Location = new System.Drawing.Point(132, 8);
			this.End3Dot.Name = "End3Dot";
			this.End3Dot.Size = new System.Drawing.Size(8, 8);
			this.End3Dot.TabIndex = 154;
			this.End3Dot.Text = ".";
			this.End3Dot.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// label17
			// 
			this.label17.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.label17.Location = new System.Drawing.Point(0, 0);
			this.label17.Name = "label17";
			this.label17.TabIndex = 18;
			// 
			// label18
			// 
			this.label18.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.label18.Location = new System.Drawing.Point(0, 0);
			this.label18.Name = "label18";
			this.label18.TabIndex = 20;
			// 
			// label19
			// 
			this.label19.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.label19.Location = new System.Drawing.Point(0, 0);
			this.label19.Name = "label19";
			this.label19.TabIndex = 23;
			// 
			// StartIpPanel
			// 
			this.StartIpPanel.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.StartIpPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.StartIpPanel.Controls.Add(this.panel4);
			this.StartIpPanel.Controls.Add(this.label11);
			this.StartIpPanel.Controls.Add(this.label12);
			this.StartIpPanel.Controls.Add(this.label13);
			this.StartIpPanel.Location = new System.Drawing.Point(4, 57);
			this.StartIpPanel.Name = "StartIpPanel";
			this.StartIpPanel.Size = new System.Drawing.Size(176, 24);
			this.StartIpPanel.TabIndex = 7;
			// 
			// panel4
			// 
			this.panel4.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel4.Controls.Add(this.Start1);
			this.panel4.Controls.Add(this.Start1Dot);
			this.panel4.Controls.Add(this.Start2);
			this.panel4.Controls.Add(this.Start2Dot);
			this.panel4.Controls.Add(this.Start3);
			this.panel4.Controls.Add(this.Start4);
			this.panel4.Controls.Add(this.Start3Dot);
			this.panel4.Location = new System.Drawing.Point(-2, -2);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(176, 24);
			this.panel4.TabIndex = 16;
			// 
			// Start1
			// 
			this.Start1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Start1.Location = new System.Drawing.Point(0, 1);
			this.Start1.MaxLength = 3;
			this.Start1.Name = "Start1";
			this.Start1.Size = new System.Drawing.Size(32, 13);
			this.Start1.TabIndex = 9;
			this.Start1.Text = "";
			this.Start1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.Start1.TextChanged += new System.EventHandler(this.Start1_TextChanged);
			this.Start1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Start1_KeyPress);
			this.Start1.LostFocus += new System.EventHandler(this.Start1_LostFocus);
			// 
			// Start1Dot
			// 
			this.Start1Dot.Location = new System.Drawing.Point(37, 8);
			this.Start1Dot.Name = "Start1Dot";
			this.Start1Dot.Size = new System.Drawing.Size(8, 8);
			this.Start1Dot.TabIndex = 141;
			this.Start1Dot.Text = ".";
			this.Start1Dot.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// Start2
			// 
			this.Start2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Start2.Location = new System.Drawing.Point(48, 1);
			this.Start2.MaxLength = 3;
			this.Start2.Name = "Start2";
			this.Start2.Size = new System.Drawing.Size(32, 13);
			this.Start2.TabIndex = 10;
			this.Start2.Text = "";
			this.Start2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.Start2.TextChanged += new System.EventHandler(this.Start2_TextChanged);
			this.Start2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Start2_KeyPress);
			// 
			// Start2Dot
			// 
			this.Start2Dot.Location = new System.Drawing.Point(85, 8);
			this.Start2Dot.Name = "Start2Dot";
			this.Start2Dot.Size = new System.Drawing.Size(8, 8);
			this.Start2Dot.TabIndex = 151;
			this.Start2Dot.Text = ".";
			this.Start2Dot.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// Start3
			// 
			this.Start3.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Start3.Location = new System.Drawing.Point(96, 1);
			this.Start3.MaxLength = 3;
			this.Start3.Name = "Start3";
			this.Start3.Size = new System.Drawing.Size(32, 13);
			this.Start3.TabIndex = 11;
			this.Start3.Text = "";
			this.Start3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.Start3.TextChanged += new System.EventHandler(this.Start3_TextChanged);
			this.Start3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Start3_KeyPress);
			// 
			// Start4
			// 
			this.Start4.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Start4.Location = new System.Drawing.Point(141, 1);
			this.Start4.MaxLength = 3;
			this.Start4.Name = "Start4";
			this.Start4.Size = new System.Drawing.Size(32, 13);
			this.Start4.TabIndex = 12;
			this.Start4.Text = "";
			this.Start4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.Start4.TextChanged += new System.EventHandler(this.Start4_TextChanged);
			this.Start4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Start4_KeyPress);
			// 
			// Start3Dot
			// 
			this.Start3Dot.Location = new System.Drawing.Point(132, 8);
			this.Start3Dot.Name = "Start3Dot";
			this.Start3Dot.Size = new System.Drawing.Size(8, 8);
			this.Start3Dot.TabIndex = 152;
			this.Start3Dot.Text = ".";
			this.Start3Dot.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(0, 0);
			this.label11.Name = "label11";
			this.label11.TabIndex = 18;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(0, 0);
			this.label12.Name = "label12";
			this.label12.TabIndex = 20;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(0, 0);
			this.label13.Name = "label13";
			this.label13.TabIndex = 23;
			// 
			// DiscoveryResultPanel
			// 
			this.DiscoveryResultPanel.Controls.Add(this.DiscoveryNote);
			this.DiscoveryResultPanel.Controls.Add(this.DisNote);
			this.DiscoveryResultPanel.Controls.Add(this.List);
			this.DiscoveryResultPanel.Location = new System.Drawing.Point(16, 80);
			this.DiscoveryResultPanel.Name = "DiscoveryResultPanel";
			this.DiscoveryResultPanel.Size = new System.Drawing.Size(400, 288);
			this.DiscoveryResultPanel.TabIndex = 9;
			this.DiscoveryResultPanel.Visible = false;
			// 
			// DiscoveryNote
			// 
			this.DiscoveryNote.Location = new System.Drawing.Point(8, 224);
			this.DiscoveryNote.Name = "DiscoveryNote";
			this.DiscoveryNote.Size = new System.Drawing.Size(384, 56);
			this.DiscoveryNote.TabIndex = 2;
			this.DiscoveryNote.Text = "The successfully discovered computers have been added into MOM database. You may have to execute Run Computer Discovery Now from within Administrator Console for these computers to appear in Operator Console.";
			// 
			// DisNote
			// 
			this.DisNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.DisNote.Location = new System.Drawing.Point(8, 200);
			this.DisNote.Name = "DisNote";
			this.DisNote.Size = new System.Drawing.Size(48, 16);
			this.DisNote.TabIndex = 1;
			this.DisNote.Text = "NOTE";
			// 
			// List
			// 
			this.List.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																				   this.IPAddress,
																				   this.DiscoverResults});
			this.List.Location = new System.Drawing.Point(8, 8);
			this.List.Name = "List";
			this.List.Size = new System.Drawing.Size(312, 184);
			this.List.TabIndex = 0;
			// 
			// IPAddress
			// 
			this.IPAddress.Text = "IP Address";
			this.IPAddress.Width = 90;
			// 
			// DiscoverResults
			// 
			this.DiscoverResults.Text = "Discovery Results";
			this.DiscoverResults.Width = 500;
			// 
			// ProgressPanel
			// 
			this.ProgressPanel.Controls.Add(this.ProcessStatus);
			this.ProgressPanel.Controls.Add(this.pictureBox1);
			this.ProgressPanel.Controls.Add(this.DiscoveryDes);
			this.ProgressPanel.Controls.Add(this.ProgressLabel);
			this.ProgressPanel.Location = new System.Drawing.Point(16, 80);
			this.ProgressPanel.Name = "ProgressPanel";
			this.ProgressPanel.Size = new System.Drawing.Size(400, 192);
			this.ProgressPanel.TabIndex = 9;
			this.ProgressPanel.Visible = false;
			// 
			// ProcessStatus
			// 
			this.ProcessStatus.Location = new System.Drawing.Point(0, 96);
			this.ProcessStatus.Name = "ProcessStatus";
			this.ProcessStatus.Size = new System.Drawing.Size(336, 80);
			this.ProcessStatus.TabIndex = 4;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, 64);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(264, 16);
			this.pictureBox1.TabIndex = 3;
			this.pictureBox1.TabStop = false;
			// 
			// DiscoveryDes
			// 
			this.DiscoveryDes.Location = new System.Drawing.Point(0, 8);
			this.DiscoveryDes.Name = "DiscoveryDes";
			this.DiscoveryDes.Size = new System.Drawing.Size(344, 32);
			this.DiscoveryDes.TabIndex = 2;
			this.DiscoveryDes.Text = "The application is discovering the computer on your network.\nPlease wait for a whi" +
				"le ...";
			// 
			// ProgressLabel
			// 
			this.ProgressLabel.Location = new System.Drawing.Point(0, 40);
			this.ProgressLabel.Name = "ProgressLabel";
			this.ProgressLabel.Size = new System.Drawing.Size(80, 16);
			this.ProgressLabel.TabIndex = 1;
			this.ProgressLabel.Text = "Progress:";
			// 
			// Previous
			// 
			this.Previous.Location = new System.Drawing.Point(304, 480);
			this.Previous.Name = "Previous";
			this.Previous.Size = new System.Drawing.Size(96, 24);
			this.Previous.TabIndex = 4;
			this.Previous.Text = "< &Previous";
			this.Previous.Click += new System.EventHandler(this.Previous_Click);
			// 
			// Next
			// 
			this.Next.Location = new System.Drawing.Point(408, 480);
			this.Next.Name = "Next";
			this.Next.Size = new System.Drawing.Size(96, 24);
			this.Next.TabIndex = 5;
			this.Next.Text = "&Next >";
			this.Next.Click += new System.EventHandler(this.Next_Click);
			// 
			// Cancel
			// 
			this.Cancel.Location = new System.Drawing.Point(512, 480);
			this.Cancel.Name = "Cancel";
			this.Cancel.Size = new System.Drawing.Size(96, 24);
			this.Cancel.TabIndex = 6;
			this.Cancel.Text = "Cancel";
			this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panel1.Location = new System.Drawing.Point(136, 88);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(2, 432);
			this.panel1.TabIndex = 7;
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panel2.Location = new System.Drawing.Point(136, 464);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(480, 1);
			this.panel2.TabIndex = 8;
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(608, 517);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.Cancel);
			this.Controls.Add(this.Next);
			this.Controls.Add(this.Previous);
			this.Controls.Add(this.RightPanel);
			this.Controls.Add(this.LeftPanel);
			this.Controls.Add(this.TopPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form1";
			this.Text = "Discovery Program";
			this.TopPanel.ResumeLayout(false);
			this.LeftPanel.ResumeLayout(false);
			this.RightPanel.ResumeLayout(false);
			this.StatusPanel.ResumeLayout(false);
			this.FinishPanel.ResumeLayout(false);
			this.InputPanel.ResumeLayout(false);
			this.EndIpPanel.ResumeLayout(false);
			this.panel5.ResumeLayout(false);
			this.StartIpPanel.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.DiscoveryResultPanel.ResumeLayout(false);
			this.ProgressPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			// Any exception while reaching the administration object or reading its groups lands
			// in the catch below, so the form never opens without a working MOM connection.
			try
			{
				bool bImport = false;
				//Get AMO
				Microsoft.EnterpriseManagement.Mom.Administration defaultAdmin = Microsoft.EnterpriseManagement.Mom.Administration.GetAdministrationObject();
				//Get the computer groups defined in the server
				ComputerGroupsCollection groups = defaultAdmin.GetComputerGroups();
				// A null or empty group collection leaves bImport false, the same as a missing
				// group.
				if(groups!=null&&groups.Count>0)
				{
					for(int i = 0; i < groups.Count;i++)
					{
						// Only an exact, case-sensitive name match counts, and the loop keeps
						// going after a match, which changes nothing.
						if(groups[i].Name=="Alririo Gartato Servers")
						{
							bImport = true;
						}
					}
				}
				if(bImport==false)
				{
					MessageBox.Show("Please import the Alririo Gartato Management Pack first.","Discovery Program");
					return;
				}
			}
			catch
			{
				MessageBox.Show("The application cannot find MOM 2005 on your computer. Please install it and run the application again.","Error");
				return ;
			}

			// Application.Run keeps the message loop going until the form is disposed by Cancel or
			// by the exit choice on the Finish page.
			Application.Run(new Form1());
		}
		/// <summary>
		/// The function control the flow
		/// When Click "Next" , continue the flow
		/// If everything is right, Go on the process otherwise give some alerm and message
		/// Use the global variables  
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Next_Click(object sender, System.EventArgs e)
		{

			//Go from Introduction page to Input page
			if(Introduction.BackColor==Color.DarkBlue)
			{
				// Each transition repaints the old label in the target label's colors before
				// marking the target DarkBlue, so exactly one label stays DarkBlue and the else-if
				// chain picks one page.
				Introduction.BackColor = InputIPAddress.BackColor;
				Introduction.ForeColor = InputIPAddress.ForeColor;
				InputIPAddress.BackColor = Color.DarkBlue;
				InputIPAddress.ForeColor = Color.White;
				title.Text = "Discover computer by IP address";
				Status.Text = "Input IP Address";
				Status.ForeColor = Color.Black;
				StatusPanel.Visible = false;
				ToDoLabel.Visible = false;
				InputPanel.Visible = true;
				//Check if anything is input
				Previous.Enabled = true;
				Next.Enabled = false;
				// SetNext turns Next back on at once when all eight octet boxes are still filled,
				// such as after returning here with Previous.
				SetNext();
			}
			else if(InputIPAddress.BackColor==Color.DarkBlue)
			{
				//Check if snmp community string is empty. If yes, alert, If not, go to the discovery session
				String SnmpString = SNMP.Text.Trim();
				// Trim makes a community of blanks alone count as empty, and AddComputer reads the
				// same trimmed text for every address.
				if(SnmpString=="")
				{
					System.Windows.Forms.MessageBox.Show("SNMP community string should not be empty.","Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
					return;
				}
				InputIPAddress.BackColor = DiscoveryResult.BackColor;
				InputIPAddress.ForeColor = DiscoveryResult.ForeColor;
				DiscoveryResult.BackColor = Color.DarkBlue;
				DiscoveryResult.ForeColor = Color.White;
				title.Text = "Discovery Results";
				Status.Text = "Discovery is in progress";
				Status.ForeColor = Color.Black;
				// Clearing here makes each run's rows stand alone; rows are added only from the
				// scan thread through AddResult.
				List.Items.Clear();
				//Activate the thread to add computer
				InputPanel.Visible = false;
				ProgressPanel.Visible = true;
				Previous.Enabled = false;
				Next.Enabled = false;
				// Update repaints these controls now, before the scan thread starts and begins
				// calling Invoke.
				Previous.Update();
				Next.Update();
				InputIPAddress.Update();
				DiscoveryResult.Update();
				Status.Update();
				InputPanel.Update();
				ProgressPanel.Update();
				// The scan runs on its own thread. Previous and Next stay disabled until
				// DefWndProc receives WM_MSG from ScanTarget or ScanNet. It is a background
				// thread, so it ends with the program when Cancel closes the window.
				hWndForm = this.Handle;
				Thread scanTargetThread = new Thread( new ThreadStart(this.ScanTarget));
				scanTargetThread.IsBackground = true;
				scanTargetThread.Start();
				
			}
			else if(DiscoveryResult.BackColor==Color.DarkBlue)
			{
				//Go from Discovery Result page to Finish page
				DiscoveryResult.BackColor = Finish.BackColor;
				DiscoveryResult.ForeColor = Finish.ForeColor;
				Finish.BackColor = Color.DarkBlue;
				Finish.ForeColor = Color.White;
				title.Text = "Finish";
				Status.Text = "Finish";
				Status.ForeColor = Color.Black;
				StatusPanel.Visible = false;
				DiscoveryResultPanel.Visible = false;
				FinishPanel.Visible = true;
			}
			else if(Finish.BackColor==Color.DarkBlue)
			{
				//If radio button "Start a new discovery process" is selected, go to Input page again
				//If radio button "Exit the application" is selected, alert if user want to exist the Program.
				if(DisNextRadio.Checked==true)
				{
					// Setting the eight octet boxes to empty raises each TextChanged, whose
					// SetNext call disables Next until the user fills them all again; Previous
					// stays enabled.
					Finish.BackColor = InputIPAddress.BackColor;
					Finish.ForeColor = InputIPAddress.ForeColor;
					InputIPAddress.BackColor = Color.DarkBlue;
					InputIPAddress.ForeColor = Color.White;
					title.Text = "Discover computer by IP address";
					Start1.Text = "";
					Start2.Text = "";
					Start3.Text = "";
					Start4.Text = "";
					End1.Text = "";
					End2.Text = "";
					End3.Text = "";
					End4.Text = "";
					Status.Text = "Input IP Address";
					Status.ForeColor = Color.Black;
					FinishPanel.Visible = false;
					InputPanel.Visible = true;
				}
				// Both radio buttons sit in FinishPanel, so only one of them is checked and only
				// one of these two branches runs.
				if(ExitRadio.Checked==true)
				{
					DialogResult myResult;
					myResult = MessageBox.Show("Do you want to exit the program?","Notice", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
					if(myResult==DialogResult.Yes)
					{
						// Dispose destroys the form's window, which ends Application.Run in Main.
						Dispose();
					}
				}
			}
		}

		/// <summary>
		/// The function responds retrieving ip addresses and compare them.
		/// send the message to the function that really add computer.
		/// </summary>
		private void ScanTarget()
		{
			// Next is enabled only when all eight boxes are non-empty (SetNext), and KeyPress
			// and KeepDigits admit only digits, so these parses expect digit text.
			int iStart1 = int.Parse(Start1.Text);
			int iStart2 = int.Parse(Start2.Text);
			int iStart3 = int.Parse(Start3.Text);
			int iStart4 = int.Parse(Start4.Text);

			int iEnd1 = int.Parse(End1.Text);
			int iEnd2 = int.Parse(End2.Text);
			int iEnd3 = int.Parse(End3.Text);
			int iEnd4 = int.Parse(End4.Text);

			// ToString on the parsed numbers drops leading zeros, so boxes reading "010" and "10"
			// give the same text and the equality test below matches them.
			String strStart = iStart1.ToString() + "." + iStart2.ToString() + "." + iStart3.ToString() + "." + iStart4.ToString();
			String strEnd = iEnd1.ToString() + "." + iEnd2.ToString() + "." + iEnd3.ToString() + "." + iEnd4.ToString();

			// Equal ends match no branch of the comparison chain below, so a single address is
			// handled here and the completion message is sent directly.
			if(strStart.CompareTo(strEnd)==0)
			{
				// A check or MOM call that throws fails this address alone, and the scan still
				// ends.
				try
				{
					AddComputer(strStart);
				}
				catch(Exception e1)
				{
					AddResult(strStart, "Fail");
				}
				// SendMessage blocks until DefWndProc has shown the results panel and enabled
				// Previous and Next, after the last row has been added.
				SendMessage(hWndForm, WM_MSG, 100, 200);
				return;
			}

			if (iStart1 >iEnd1)
			{
				ScanNet(iStart1, iStart2, iStart3, iStart4, iEnd1, iEnd2, iEnd3, iEnd4);
			}
			else if (iStart1 <iEnd1)
			{
				ScanNet(iEnd1, iEnd2, iEnd3, iEnd4, iStart1, iStart2, iStart3, iStart4);
			}
			else if (iStart2 >iEnd2)
			{
				ScanNet(iStart1, iStart2, iStart3, iStart4, iEnd1, iEnd2, iEnd3, iEnd4);
			}
			else if (iStart2 < iEnd2)
			{
				ScanNet(iEnd1, iEnd2, iEnd3, iEnd4, iStart1, iStart2, iStart3, iStart4);
			}
			else if (iStart3 >iEnd3)
			{
				ScanNet(iStart1, iStart2, iStart3, iStart4, iEnd1, iEnd2, iEnd3, iEnd4);
			}
			else if (iStart3 < iEnd3)
			{
				ScanNet(iEnd1, iEnd2, iEnd3, iEnd4, iStart1, iStart2, iStart3, iStart4);
			}
			else if (iStart4 >iEnd4)
			{
				ScanNet(iStart1, iStart2, iStart3, iStart4, iEnd1, iEnd2, iEnd3, iEnd4);
			}
			else if (iStart4 < iEnd4)
			{
				ScanNet(iEnd1, iEnd2, iEnd3, iEnd4, iStart1, iStart2, iStart3, iStart4);
			}
		}

		/// <summary>
		/// The function compose the ip addresses
		/// and send them to the function that really add computer
		/// </summary>
		/// <param name="nStart1"></param>
		/// <param name="nStart2"></param>
		/// <param name="nStart3"></param>
		/// <param name="nStart4"></param>
		/// <param name="nEnd1"></param>
		/// <param name="nEnd2"></param>
		/// <param name="nEnd3"></param>
		/// <param name="nEnd4"></param>
		private void ScanNet(int nStart1,int nStart2,int nStart3,int nStart4,int nEnd1,int nEnd2,int nEnd3,int nEnd4)
		{

			// The nEnd values are the running cursor, starting at the lower address, and the
			// nStart values are the upper bound; the loop ends by the break at the bound or by the
			// return on cancel, since nEnd4 only grows.
			while(nEnd4>=0)
			{
				if(nEnd4==256)
				{
					nEnd3++;
					nEnd4 = 0;
				}
				if(nEnd3==256)
				{
					nEnd2++;
					nEnd3 = 0;
				}
				if(nEnd2==256)
				{
					nEnd1++;
					nEnd2=0;
				}
				String strIp, strStart, strEnd;

				// Built after the carries, so no octet in the address text is ever 256.
				strIp = nEnd1.ToString() + "." + nEnd2.ToString() + "." + nEnd3.ToString() + "." + nEnd4.ToString();
				// Checked before each address, so Cancel stops the scan at the next address, and
				// no completion message is sent to the disposed form.
				if(bCancel==true)
					return;
				// As in ScanTarget, an address whose checks throw fails alone.
				try
				{
					AddComputer(strIp);
				}
				catch(Exception e1)
				{
					AddResult(strIp, "Fail");
				}

				strStart = nStart1.ToString() + "." + nStart2.ToString() + "." + nStart3.ToString() + "." + nStart4.ToString();
				strEnd = nEnd1.ToString() + "." + nEnd2.ToString() + "." + nEnd3.ToString() + "." + nEnd4.ToString();

				if(strStart.CompareTo(strEnd)==0)
				{
					SendMessage(hWndForm, WM_MSG, 100, 200);
					break;
				}
				nEnd4++;
			}
		}
		
		/// <summary>
		/// The function added computer to MOM
		/// With PING, ASM agent check ,os type check
		/// If nessesary, add the computer to a specific group
		/// </summary>
		/// <param name="strIP"></param>

		private void AddComputer(String strIP)
		{
			// Status text is set on the form's thread, and Update repaints it before the slower
			// checks below start.
			RunOnForm(delegate
			{
				ProcessStatus.Text = "Processing " + strIP;
				ProcessStatus.Update();
			});

			//PING
			if(CheckPing.Checked==true)
			{
				// Ping runs only when its box is checked; an address that does not answer gets one
				// row and skips every later check.
				bool bPing = false;
				bPing = CmdPing(strIP);
				if(bPing==false)
				{
					// Each check that fails adds one row with its reason and returns.
					AddResult(strIP, "It cannot be contacted.");
					return;
				}
			}

			//Check SNMP OS
			String oid = ".1.3.6.1.2.1.25.6.3.1.2";
			bool bLinux = false, bWindows = false;
			// Both SNMP checks below use the same trimmed community that Next_Click refused to let
			// be empty.
			String Snmp = SNMP.Text.Trim();

			// A Linux answer passes on to the ASM check; otherwise IsWindowsSys only chooses which
			// of the two reasons is written, and the address ends here either way.
			if(CheckLinux.Checked==true)
			{
				bLinux = IsLinuxSys(strIP, Snmp);
				if(bLinux==false)
				{
					//check whether it's windows
					bWindows = IsWindowsSys(strIP, Snmp);
					if(bWindows==true)
					{
						AddResult(strIP, "It is Windows operating system.");
						return;
					}
					else
					{
						AddResult(strIP, "It doesn't have SNMP properly installed and running, or you inputted incorrect community string.");
						return;
					}
				}
			}

			//Check ASM Agent
			bool bASM = false;
			// The ASM check asks IsLinuxSys again, so it also runs when the Linux box is
			// unchecked, and a non-Linux answer gives the same two reasons as above.
			if(CheckASMAgent.Checked==true)
			{
				bLinux = IsLinuxSys(strIP, Snmp);
				if(bLinux==true)
				{
					//Check ASM Agent
					String strList = SnmpScan(strIP, Snmp, oid);

					//Read XML file
					String path = System.Windows.Forms.Application.StartupPath;
					// The process list is loaded from asmagentps.xml in the program's startup
					// directory, anew for every address that reaches this point.
					path = path + "\\asmagentps.xml";

					XmlDocument xmlDoc = new XmlDocument();
					// With no resolver, Load fetches no external DTDs or entities referenced by
					// the file.
					xmlDoc.XmlResolver = null;
					// A missing or malformed file throws here, and the catch in ScanTarget or
					// ScanNet turns that into a Fail row for this address.
					xmlDoc.Load(path);	
					String strProcess = "";
					//Find the root ele
					XmlNode xnRoot = xmlDoc.DocumentElement;
					// Only a root element named processes is read, and only its direct option
					// children; any other layout leaves bASM false, so the address is reported as
					// having no ASM agent.
					if(xnRoot.Name =="processes")
					{
						//find each option ele
						XmlNodeList xnlOptions = xnRoot.SelectNodes("option");
						if(xnlOptions!=null)
						{
							for(int i=0; i<xnlOptions.Count; i++)
							{
								//get value
								strProcess = xnlOptions[i].InnerText;
								// A plain substring test on the walk output, and the first option
								// found wins; an option with empty text matches any output, since
								// IndexOf of an empty string returns 0.
								if(strList.IndexOf(strProcess)>=0)
								{
									bASM = true;
									break;
								}
							}
						}
					}

					if(bASM==false)
					{
						AddResult(strIP, "It has no ASM agents installed.");
						return;
					}
				}
				else
				{
					//check whether it's windows
					bWindows = IsWindowsSys(strIP, Snmp);
					if(bWindows==true)
					{
						AddResult(strIP, "It is Windows operating system.");
						return;
					}
					else
					{
						AddResult(strIP, "It doesn't have SNMP properly installed and running, or you inputted incorrect community string.");
						return;
					}
				}

			}

			//Add Computer
			String strName;
			// Reverse DNS lookup gives the computer name, cut at the first dot:
			// "server1.corp.example" becomes "server1". A name that starts with a dot is kept
			// whole, and a failed lookup uses the address text itself.
			IPHostEntry myIpHostEntry;
			try
			{
				//check IPDNS
				myIpHostEntry = Dns.GetHostByAddress(strIP);
				strName = myIpHostEntry.HostName;
				int index = strName.IndexOf(".");
				if (index>0)
				{
					strName = strName.Substring(0, index);
				}
			}
			catch(Exception e1)
			{
				strName = strIP;
			}

			//Add computer in the MOM
			CustomComputer newComputer = new CustomComputer();
			newComputer.Name = strName; // A named value for type string e.g."server1"
			// The fixed domain is also used by the existence check below and by AddtoGroup, which
			// must rebuild the same name and domain to find the computer again.
			newComputer.Domain = "Unknown"; // A named value for type string e.g."domain.microsoft.com"
			newComputer.CustomData1 = "The computer is added by user."; // Custom string to be saved, in this case a description
			newComputer.CustomData2 ="";    // Custom string to be saved
			// A fresh Guid is made for every insert, so identity checks go by name and domain, not
			// by Id.
			newComputer.Id = Guid.NewGuid(); // An identifier uniquely characterizing the computer

			Microsoft.EnterpriseManagement.Mom.Administration myAdmin;
			ManagementServer managementServer;

			// Failing to reach the administration object or management server writes a Fail row
			// and skips the insert.
			try
			{
				//Get the admin object
				myAdmin = Microsoft.EnterpriseManagement.Mom.Administration.GetAdministrationObject();
				//Get the management server object that is associated with the Admin object
				managementServer = myAdmin.GetManagementServerObject();
			}
			catch(Exception e1)
			{

				AddResult(strIP, "Fail");
				return;
			}

			//Add the computer to MOM
			Computer thisComputer = null;
			// An exception from this call or the query is not caught here; it reaches the catch in
			// ScanTarget or ScanNet and gives a Fail row.
			Microsoft.EnterpriseManagement.Mom.Administration defaultAdmin = Microsoft.EnterpriseManagement.Mom.Administration.GetAdministrationObject();
			//Create the object for retrieving computers
			ComputerQuery computerQuery = defaultAdmin.GetComputerQueryObject();
			// Two addresses whose host names share a first label resolve to the same name, so the
			// second is reported as already existing.
			thisComputer = computerQuery.GetComputerByNameAndDomain(newComputer.Name, newComputer.Domain); 
			if(thisComputer!=null)
			{
				AddResult(strIP, "It already exists in the MOM environment.");
				return;
			}

			// AddtoGroup runs inside this try, so an exception from it also turns the row into
			// Fail even after the insert.
			try
			{
				//Add the custom computer to the server.
				managementServer.InsertCustomComputer(newComputer);
				AddtoGroup(strIP);
				AddResult(strIP, "Succeed");
			}
			catch(Exception e1)
			{
				AddResult(strIP, "Fail");
			}
		}
		
		/// <summary>
		/// The function check group, either group exist or not
		/// If "Alririo Gartato Servers" group exist, add computer to the Group
		/// </summary>
		/// <param name="strIP"></param>
		private void AddtoGroup(String strIP)
		{
			Microsoft.EnterpriseManagement.Mom.Administration defaultAdmin = Microsoft.EnterpriseManagement.Mom.Administration.GetAdministrationObject();
			//Get the computer groups defined in the server
			ComputerGroupsCollection groups = defaultAdmin.GetComputerGroups();

			ComputerGroup group = null;

			// With several groups of that name, the last one in the collection is used.
			for(int i = 0; i < groups.Count;i++)
			{
				if(groups[i].Name=="Alririo Gartato Servers")
				{
					group = groups[i];
				}
			}

			//Chcek if the computer has added to MOM successfully
			//Create the object for retrieving computers
			ComputerQuery computerQuery = defaultAdmin.GetComputerQueryObject();
			
			// This must build the name exactly as AddComputer does, or the query below will not
			// find the computer that was just inserted.
			String strName;
			IPHostEntry myIpHostEntry;
			try
			{
				//check IPDNS
				myIpHostEntry = Dns.GetHostByAddress(strIP);
				strName = myIpHostEntry.HostName;
				int index = strName.IndexOf(".");
				if (index>0)
				{
					strName = strName.Substring(0, index);
				}
			}
			catch(Exception e1)
			{
				strName = strIP;
			}

			String strComputerName = strName;
			String strDomainName = "Unknown";

			// When the query finds nothing, the group is left unchanged and nothing is reported.
			Computer thisComputer = null;
			//call the method, which returns a Computer object instance of us
			thisComputer = computerQuery.GetComputerByNameAndDomain(strComputerName, strDomainName); 

			//added to the specific computer group
			if(thisComputer != null)
			{
				// These message boxes are shown from the scan thread and block the scan until they
				// are closed.
				try
				{
					if(group!=null)
					{
						group.AddComputerToIncludeList(thisComputer.Name,thisComputer.Domain);
						group.Update();
					}
					else
					{
						MessageBox.Show("Cannot be find Alririo Gartato Servers group","Warning");

					}
				}
				catch(Exception e1)
				{
					MessageBox.Show("The specified computer cannot be added into Alririo Gartato Servers group","Warning");
				}
			}
		}

		/// <summary>
		/// The function control the flow
		/// When Click "Previous" , can go back
		/// Use the global variables  
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Previous_Click(object sender, System.EventArgs e)
		{
			//Go from Input page to Intro page
			if(InputIPAddress.BackColor==Color.DarkBlue)
			{
				// The Introduction page has nothing to fill in, so Next is always enabled on
				// return.
				InputIPAddress.BackColor = Introduction.BackColor;
				InputIPAddress.ForeColor = Introduction.ForeColor;
				Introduction.BackColor = Color.DarkBlue;
				Introduction.ForeColor = Color.White;
				title.Text = "Introduction";
				Status.Text = "Introduction";
				StatusDes.Text = "This program enables you to add an Gartato servers running Linux to MOM 2005. For Gartato servers running Windows, use the native discovery process of MOM 2005.";
				StatusPanel.Visible = true;
				ToDoLabel.Visible = true;
				InputPanel.Visible = false;
				Previous.Enabled = false;
				Next.Enabled = true;
			}
			//Go from Discovery Result page to input page
			else if(DiscoveryResult.BackColor==Color.DarkBlue)
			{
				// Reached only after a scan has finished, since Previous stays disabled until
				// DefWndProc handles WM_MSG; the octet boxes keep their values.
				DiscoveryResult.BackColor = InputIPAddress.BackColor;
				DiscoveryResult.ForeColor = InputIPAddress.ForeColor;
				InputIPAddress.BackColor = Color.DarkBlue;
				InputIPAddress.ForeColor = Color.White;
				title.Text = "Discover computer by IP address";
				Status.Text = "Input IP Address";
				StatusPanel.Visible = false;
				DiscoveryResultPanel.Visible = false;
				InputPanel.Visible = true;
			}
			//Go from Finish page to Discovery Result page
			else if(Finish.BackColor==Color.DarkBlue)
			{
				// The result rows stay in List, so the last scan's results show again.
				Finish.BackColor = DiscoveryResult.BackColor;
				Finish.ForeColor = DiscoveryResult.ForeColor;
				DiscoveryResult.BackColor = Color.DarkBlue;
				DiscoveryResult.ForeColor = Color.White;
				title.Text = "Discovery Results";
				Status.Text = "Discovery Results";
				FinishPanel.Visible = false;
				DiscoveryResultPanel.Visible = true;
			}
		}

		/// <summary>
		/// The function close app
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Cancel_Click(object sender, System.EventArgs e)
		{
			// Update repaints the pressed button before the form is torn down.
			Cancel.Update();
			// Stops a running scan before its controls are disposed.
			bCancel = true;
			// Disposing the main form ends Application.Run; the scan thread is a background thread
			// and ends with the program.
			Dispose();
		}
		
		/// <summary>
		/// The function to check ip address
		/// </summary>
		/// <param name="IPaddr"></param>
		/// <returns></returns>
		private bool IsValidateIPAddr(string IPaddr)
		{
			char[] chars = { '.' };
			// An address with more or fewer than three dots gives a part count other than four and
			// fails at once.
			string[] parts = IPaddr.Split(chars);

			/// If the count of the parsed strings
			/// delimited by '.' characters is not equal
			/// to 4 then return false;
			if ( parts.Length != 4 ) 
			{
				return false;
			}
			/// For each sub string checks if it is
			/// a valid integer and fits in an 'int' data type.
			for ( int i = 0; i < parts.Length; i++ )
			{
				try
				{
					// Int32.Parse accepts surrounding blanks and a sign, so " 7" and "+7" pass; an
					// empty part throws FormatException and returns false, while a part too large
					// for int throws OverflowException, which is not caught here.
					int number = System.Int32.Parse(parts[i]);

					/// If IP address not in range return false
					if ( number < 0 || number > 255 )
					{
						return false;
					}
				}
				catch(System.FormatException e)
				{
					return false;
				}
			}


			return true;
		}
		
		/// <summary>
		/// Ping
		/// </summary>
		/// <param name="strIp"></param>
		/// <returns></returns>
		private bool CmdPing(String strIp)
		{
			//Only digits and dots may reach the command line
			if(strIp == null)
				return false;
			// Each character must be a digit or a dot, so nothing else is written to the command
			// line below.
			foreach(char ch in strIp)
			{
				if(ch != '.' && !Char.IsDigit(ch))
					return false;
			}

			// cmd.exe is started with no window and with its input and output redirected, and the
			// ping command is typed into its standard input.
			Process po = new Process();
			po.StartInfo.FileName = "cmd.exe";
			po.StartInfo.UseShellExecute = false;
			po.StartInfo.RedirectStandardInput =true;
			po.StartInfo.RedirectStandardOutput = true;
			po.StartInfo.RedirectStandardError = true;
			po.StartInfo.CreateNoWindow = true;

			bool bReturn = false;
			po.Start();
			// -n 1 sends a single echo request, so one lost reply counts as unreachable.
			po.StandardInput.WriteLine("ping -n 1 " + strIp);
			// exit ends cmd after ping, which lets ReadToEnd below return at end of output.
			po.StandardInput.WriteLine("exit");

			string ss= po.StandardOutput.ReadToEnd();
			// Only the literal text "(0% loss)" in the output counts as reachable; each other
			// branch returns false as well and just names the usual failure text.
			if(ss.IndexOf("(0% loss)")  != -1)
			{
				bReturn = true;
			}
			else if(ss.IndexOf("Destination host unreachable.") != -1)
			{
				bReturn = false;
			}
			else if(ss.IndexOf("Request timed out.") != -1)
			{
				bReturn = false;
			}
			else if(ss.IndexOf("Unknown host") != -1)
			{
				bReturn = false;
			}
			else
			{
				bReturn = false;
			}

			po.Close();

			return bReturn;
		}



		/// <summary>
		/// The function to snmp scan the object linux machine
		/// </summary>
		/// <param name="strIp"></param>
		/// <param name="community"></param>
		/// <param name="oid"></param>
		/// <returns></returns>
		private string SnmpScan(String strIp,String community, String oid)
		{
			Process po = new Process();
			po.StartInfo.FileName = "snmpscan.exe";
			po.StartInfo.UseShellExecute = false;
			po.StartInfo.RedirectStandardInput =true;
			po.StartInfo.RedirectStandardOutput = true;
			po.StartInfo.RedirectStandardError = true;
			po.StartInfo.CreateNoWindow = true;
			po.StartInfo.Arguments = " walk " + strIp + " "+"\"" + (community == null ? "" : community.Replace("\"", "\\\"")) + "\""+" "+oid; 
			
			string returnString = "";
			po.Start();
			// The exit line is written to the program's standard input, and ReadToEnd then waits
			// until the program closes its output.
			po.StandardInput.WriteLine("exit");
			returnString= po.StandardOutput.ReadToEnd();
			po.Close();


			return returnString;
		}

		///############################################################################
		/// IP Address Check
		///############################################################################

		private void Start1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			/* The keypressed is a Number or Backspace */
			if((e.KeyChar<'0' || e.KeyChar>'9') && e.KeyChar != '\b')
				e.Handled = true;
			// The dot itself is suppressed by the test above; only focus moves to the next octet
			// box.
			if(e.KeyChar == '.')
				Start2.Focus();
		}

		private void Start1_TextChanged(object sender, System.EventArgs e)
		{
			String strStart1 = Start1.Text;
			// When KeepDigits changes the text, the nested TextChanged has already done the checks
			// on the digits alone, so this call stops here.
			if(KeepDigits(Start1))
				return;

			SetNext();
					
			if(strStart1 == "")
				return ;

			// The first octet is capped at 233 while typing; a value of zero is caught on losing
			// focus in Start1_LostFocus instead.
			if(int.Parse(Start1.Text) > 233)
			{
				String myMessage = Start1.Text+" is not a valid entry. Please specify a value between 1 and 233.";
				MessageBox.Show(myMessage, "Error",MessageBoxButtons.OK, MessageBoxIcon.Error , MessageBoxDefaultButton.Button1);
				// Setting the text raises TextChanged again; "233" passes the check and, having
				// three digits, moves focus to Start2.
				Start1.Text = "233";
			}
			// strStart1 holds the text from before any cap, so typing "300" is capped to "233" and
			// still moves focus on.
			if(strStart1.Length==3)
				Start2.Focus();
		}

		private void Start1_LostFocus(object sender, System.EventArgs e)
		{
			String strStart1 = Start1.Text;

			if(strStart1 == "")
				return ;

			// Leading zeros parse to the same value, so "0", "00" and "000" are all reset to "1".
			if(int.Parse(strStart1) == 0)
			{
				String myMessage = Start1.Text+" is not a valid entry. Please specify a value between 1 and 233.";
				MessageBox.Show(myMessage, "Error",MessageBoxButtons.OK, MessageBoxIcon.Error , MessageBoxDefaultButton.Button1);
				Start1.Text = "1";
			}
		}

		private void Start2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			/* The keypressed is a Number or Backspace */
			if((e.KeyChar<'0' || e.KeyChar>'9') && e.KeyChar != '\b')
				e.Handled = true;
			if(e.KeyChar == '.')
				Start3.Focus();
			// Backspace in an empty box moves focus back to the previous octet box.
			int leng = Start2.Text.Length;
			if(leng == 0 && e.KeyChar == '\b')
			{
				Start1.Focus();
			}
		}

		private void Start2_TextChanged(object sender, System.EventArgs e)
		{
			String strStart2 = Start2.Text;
			if(KeepDigits(Start2))
				return;

			SetNext();
					
			if(strStart2 == "")
				return ;

			if(int.Parse(Start2.Text) > 255)
			{
				String myMessage = Start2.Text+" is not a valid entry. Please specify a value between 0 and 255.";
				MessageBox.Show(myMessage, "Error",MessageBoxButtons.OK, MessageBoxIcon.Error , MessageBoxDefaultButton.Button1);
				Start2.Text = "255";
			}
			if(strStart2.Length==3)
				Start3.Focus();

		}
		
		private void Start3_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			/* The keypressed is a Number or Backspace */
			if((e.KeyChar<'0' || e.KeyChar>'9') && e.KeyChar != '\b')
				e.Handled = true;
			if(e.KeyChar == '.')
				Start4.Focus();
			int leng = Start3.Text.Length;
			if(leng == 0 && e.KeyChar == '\b')
			{
				Start2.Focus();
			}
		}

		private void Start3_TextChanged(object sender, System.EventArgs e)
		{
			String strStart3 = Start3.Text;
			if(KeepDigits(Start3))
				return;

			SetNext();
					
			if(strStart3 == "")
				return ;

			if(int.Parse(Start3.Text) > 255)
			{
				String myMessage = Start3.Text+" is not a valid entry. Please specify a value between 0 and 255.";
				MessageBox.Show(myMessage, "Error",MessageBoxButtons.OK, MessageBoxIcon.Error , MessageBoxDefaultButton.Button1);
				Start3.Text = "255";
			}
			if(strStart3.Length==3)
				Start4.Focus();
		}
		
		private void Start4_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			/* The keypressed is a Number or Backspace */
			if((e.KeyChar<'0' || e.KeyChar>'9') && e.KeyChar != '\b')
				e.Handled = true;

			// Enter in the last start octet moves to the first end octet; a dot moves nowhere
			// here.
			if(e.KeyChar == '\r')
				End1.Focus();
			int leng = Start4.Text.Length;
			if(leng == 0 && e.KeyChar == '\b')
			{
				Start3.Focus();
			}
		}

		private void Start4_TextChanged(object sender, System.EventArgs e)
		{
			String strStart4 = Start4.Text;
			if(KeepDigits(Start4))
				return;

			SetNext();
					
			if(strStart4 == "")
				return ;

			// The last octet is capped at 255 and, unlike the first three, does not move focus
			// when three digits are typed.
			if(int.Parse(Start4.Text) > 255)
			{
				String myMessage = Start4.Text+" is not a valid entry. Please specify a value between 0 and 255.";
				MessageBox.Show(myMessage, "Error",MessageBoxButtons.OK, MessageBoxIcon.Error , MessageBoxDefaultButton.Button1);
				Start4.Text = "255";
			}
		}

		private void End1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			/* The keypressed is a Number or Backspace */
			if((e.KeyChar<'0' || e.KeyChar>'9') && e.KeyChar != '\b')
				e.Handled = true;
			if(e.KeyChar == '.')
				End2.Focus();
		}

		private void End1_TextChanged(object sender, System.EventArgs e)
		{
			String strEnd1 = End1.Text;
			if(KeepDigits(End1))
				return;

			SetNext();
					
			if(strEnd1 == "")
				return ;

			if(int.Parse(strEnd1) > 233)
			{
				String myMessage = strEnd1+" is not a valid entry. Please specify a value between 1 and 233.";
				MessageBox.Show(myMessage, "Error",MessageBoxButtons.OK, MessageBoxIcon.Error , MessageBoxDefaultButton.Button1);
				End1.Text = "233";
			}
			if(strEnd1.Length==3)
				End2.Focus();
		}

		private void End1_LostFocus(object sender, System.EventArgs e)
		{
			String strEnd1 = End1.Text;

			if(strEnd1 == "")
				return ;

			if(int.Parse(strEnd1) == 0)
			{
				String myMessage = End1.Text+" is not a valid entry. Please specify a value between 1 and 233.";
				MessageBox.Show(myMessage, "Error",MessageBoxButtons.OK, MessageBoxIcon.Error , MessageBoxDefaultButton.Button1);
				End1.Text = "1";
			}
		}

		private void End2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			/* The keypressed is a Number or Backspace */
			if((e.KeyChar<'0' || e.KeyChar>'9') && e.KeyChar != '\b')
				e.Handled = true;
			if(e.KeyChar == '.')
				End3.Focus();
			int leng = End2.Text.Length;
			if(leng == 0 && e.KeyChar == '\b')
			{
				End1.Focus();
			}
		}

		private void End2_TextChanged(object sender, System.EventArgs e)
		{
			String strEnd2 = End2.Text;
			if(KeepDigits(End2))
				return;

			SetNext();
					
			if(strEnd2 == "")
				return ;

			if(int.Parse(End2.Text) > 255)
			{
				String myMessage = End2.Text+" is not a valid entry. Please specify a value between 0 and 255.";
				MessageBox.Show(myMessage, "Error",MessageBoxButtons.OK, MessageBoxIcon.Error , MessageBoxDefaultButton.Button1);
				End2.Text = "255";
			}
			if(strEnd2.Length==3)
				End3.Focus();

		}
		
		private void End3_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			/* The keypressed is a Number or Backspace */
			if((e.KeyChar<'0' || e.KeyChar>'9') && e.KeyChar != '\b')
				e.Handled = true;
			if(e.KeyChar == '.')
				End4.Focus();
			int leng = End3.Text.Length;
			if(leng == 0 && e.KeyChar == '\b')
			{
				End2.Focus();
			}
		}

		private void End3_TextChanged(object sender, System.EventArgs e)
		{
			String strEnd3 = End3.Text;
			if(KeepDigits(End3))
				return;

			SetNext();
					
			if(strEnd3 == "")
				return ;

			if(int.Parse(End3.Text) > 255)
			{
				String myMessage = End3.Text+" is not a valid entry. Please specify a value between 0 and 255.";
				MessageBox.Show(myMessage, "Error",MessageBoxButtons.OK, MessageBoxIcon.Error , MessageBoxDefaultButton.Button1);
				End3.Text = "255";
			}
			if(strEnd3.Length==3)
				End4.Focus();
		}
		
		private void End4_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			/* The keypressed is a Number or Backspace */
			if((e.KeyChar<'0' || e.KeyChar>'9') && e.KeyChar != '\b')
				e.Handled = true;

			// Tab in the last end octet moves focus to the community box.
			if(e.KeyChar == '\t')
				SNMP.Focus();
			int leng = End4.Text.Length;
			if(leng == 0 && e.KeyChar == '\b')
			{
				End3.Focus();
			}
		}

		private void End4_TextChanged(object sender, System.EventArgs e)
		{
			String strEnd4 = End4.Text;
			if(KeepDigits(End4))
				return;

			SetNext();
					
			if(strEnd4 == "")
				return ;

			if(int.Parse(End4.Text) > 255)
			{
				String myMessage = End4.Text+" is not a valid entry. Please specify a value between 0 and 255.";
				MessageBox.Show(myMessage, "Error",MessageBoxButtons.OK, MessageBoxIcon.Error , MessageBoxDefaultButton.Button1);
				End4.Text = "255";
			}
		}

		/// <summary>
		/// Text pasted into an octet box does not pass its KeyPress filter, so any character but
		/// a digit is taken out here. Returns true when the text was changed, as the change has
		/// then raised TextChanged again with the digits alone.
		/// </summary>
		private bool KeepDigits(TextBox box)
		{
			// Pasting "1a2" yields "12": the assignment below raises TextChanged again, where "12"
			// is unchanged and the return is false.
			String strDigits = "";
			foreach(char ch in box.Text)
			{
				if(ch >= '0' && ch <= '9')
					strDigits += ch;
			}
			if(strDigits == box.Text)
				return false;
			box.Text = strDigits;
			return true;
		}

		private void SetNext()
		{
			// Only emptiness is tested here, since the octet ranges are kept by the TextChanged
			// and LostFocus handlers; as those handlers call it on any page, clearing the boxes
			// also disables Next.
			if(Start1.Text!="" &&Start2.Text!="" &&Start3.Text!="" && Start4.Text!="" && 
				End1.Text!= "" &&End2.Text!="" &&End3.Text!="" && End4.Text!="")
			{
				Next.Enabled = true;
				Next.Update();
			}
			else
			{
				Next.Enabled = false;
				Next.Update();
			}
		}
		protected override void DefWndProc(ref System.Windows.Forms.Message m)  
		{
			int msg = m.Msg;
			// WM_MSG arrives from the scan thread's SendMessage, run on this thread through
			// WndProc, which passes messages it does not handle on to DefWndProc.
			if(msg == WM_MSG )
			{
				ProgressPanel.Visible = false;
				DiscoveryResultPanel.Visible = true;
				Previous.Enabled = true;
				Next.Enabled = true;
				Status.Text = "Discovery Results";
			}
			// Every message, WM_MSG included, still goes on to the default handling.
			base.DefWndProc(ref m);
		}
	}
}

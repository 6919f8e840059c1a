/*
 * Drives the Form1 wizard through Ui, on the UI thread that Ui.Run creates. Message boxes are
 * answered with ui.Answer and collected in ui.Shown. Start runs the program's Main while a timer
 * closes the wizard. The other tests build a Form1 directly and check page moves, address entry,
 * the community check and the Finish choices.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Discovery_Program;
using Xunit;

namespace Tests
{
	public class WizardTests
	{
		private Ui ui = new Ui();

		/// <summary>
		/// Runs Form1.Main, the program's start, and closes the wizard if it opens; returns the
		/// message boxes shown and, when it opened, the wizard's first page.
		/// </summary>
		private string Start()
		{
			string opened = "";
			ui.Run(() =>
			{
				// A Windows Forms timer ticks on this thread while Main runs. It records the page
				// of the first visible Form1 and disposes that form, so the run can end.
				Timer closer = new Timer();
				closer.Interval = 100;
				closer.Tick += delegate
				{
					foreach(Form form in Application.OpenForms)
					{
						if(form is Form1 && form.Visible)
						{
							opened = Ui.Page(form);
							form.Dispose();
							return;
						}
					}
				};
				closer.Start();
				// Main is static and non-public, so reflection finds it; null arguments fit a
				// parameterless method.
				typeof(Form1).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
				closer.Dispose();
			});
			// Messages are joined with "|" and the page is appended with no separator. So
			// "Introduction" alone means no box was shown, and a message alone means the wizard
			// never opened.
			return string.Join("|", ui.Shown) + opened;
		}

		[Fact]
		public void StartOpensTheWizardWhenMomHasTheGroup()
		{
			Ui.UseStore(null);
			Assert.Equal("Introduction", Start());
		}

		[Fact]
		public void StartReportsAMissingManagementPackOrMom()
		{
			// The store has a group, but not the Alririo Gartato one that the program requires.
			Ui.UseStore("<mom><group name=\"Other Servers\" /></mom>");
			Assert.Equal("Discovery Program: Please import the Alririo Gartato Management Pack first.", Start());

			// Shown keeps growing across Start calls, so clearing it here confines the next check
			// to the second run.
			ui.Shown.Clear();
			// Administration.Load then throws on the missing file, as it would with no MOM
			// installed.
			Environment.SetEnvironmentVariable("MOM_STORE", "/nonexistent/MomStore.xml");
			Assert.Equal("Error: The application cannot find MOM 2005 on your computer. Please install it and run the application again.", Start());
		}

		[Fact]
		public void NextAndPreviousMoveBetweenPagesAndCancelCloses()
		{
			ui.Run(() =>
			{
				Form1 form = new Form1();
				form.Show();
				Assert.Equal("Introduction", Ui.Page(form));
				Ui.Click(form, "Next");
				Assert.Equal("InputIPAddress", Ui.Page(form));
				Assert.True(Ui.Field<Panel>(form, "InputPanel").Visible);
				Ui.Click(form, "Previous");
				Assert.Equal("Introduction", Ui.Page(form));
				Assert.False(Ui.Field<Panel>(form, "InputPanel").Visible);
				Ui.Click(form, "Cancel");
				Assert.True(form.IsDisposed);
			});
		}

		[Fact]
		public void AddressEntryTakesDigitsCapsOctetsAndEnablesNext()
		{
			ui.Run(() =>
			{
				Form1 form = Ui.OpenInputPage();
				TextBox start1 = Ui.Field<TextBox>(form, "Start1");
				start1.Focus();
				// Expected behaviour: x and - are dropped, and 3, 0, 0 make 300. That value is
				// reported, capped to 233 (the first octet's maximum), and focus moves on to
				// Start2.
				Ui.Type(start1, "3x0-0");
				Assert.Equal("233", start1.Text);
				Assert.True(Ui.Field<TextBox>(form, "Start2").Focused);
				// Octets after the first allow 0 to 255, so 256 becomes 255.
				Ui.Type(Ui.Field<TextBox>(form, "Start2"), "256");
				Assert.Equal("255", Ui.Field<TextBox>(form, "Start2").Text);
				Assert.Equal(new string[] {
					"Error: 300 is not a valid entry. Please specify a value between 1 and 233.",
					"Error: 256 is not a valid entry. Please specify a value between 0 and 255." }, ui.Shown.ToArray());

				Ui.Enter(form, "End", "10.0.0.9");
				Ui.Type(Ui.Field<TextBox>(form, "Start3"), "1");
				// Next is enabled only when all eight boxes hold a value; Start4 is still empty
				// here.
				Assert.False(Ui.Field<Button>(form, "Next").Enabled);
				Ui.Type(Ui.Field<TextBox>(form, "Start4"), "1");
				Assert.True(Ui.Field<Button>(form, "Next").Enabled);
				// A backspace empties Start4 again, which must disable Next.
				Ui.Type(Ui.Field<TextBox>(form, "Start4"), "\b");
				Assert.False(Ui.Field<Button>(form, "Next").Enabled);
				form.Dispose();
			});
		}

		[Fact]
		public void FirstOctetOfZeroBecomesOneWhenLeft()
		{
			ui.Run(() =>
			{
				Form1 form = Ui.OpenInputPage();
				TextBox end1 = Ui.Field<TextBox>(form, "End1");
				end1.Focus();
				// Typing 0 is accepted for now; only leaving the box turns it into 1 and reports
				// it.
				Ui.Type(end1, "0");
				Ui.Field<TextBox>(form, "End2").Focus();
				Assert.Equal("1", end1.Text);
				Assert.Equal("Error: 0 is not a valid entry. Please specify a value between 1 and 233.", string.Join("|", ui.Shown));
				form.Dispose();
			});
		}

		[Fact]
		public void BlankCommunityIsRefused()
		{
			ui.Run(() =>
			{
				Form1 form = Ui.OpenInputPage();
				Ui.Enter(form, "Start", "127.0.0.1");
				Ui.Enter(form, "End", "127.0.0.1");
				// Blank spaces count as empty: a warning is shown and the wizard stays on the
				// input page.
				Ui.Field<TextBox>(form, "SNMP").Text = "  ";
				Ui.Click(form, "Next");
				Assert.Equal("Warning: SNMP community string should not be empty.", string.Join("|", ui.Shown));
				Assert.Equal("InputIPAddress", Ui.Page(form));
				Assert.True(Ui.Field<Panel>(form, "InputPanel").Visible);
				form.Dispose();
			});
		}

		[Fact]
		public void FinishStartsANewDiscoveryOrExits()
		{
			Ui.UseStore(null);
			// Declining the exit question first shows that the form stays open.
			ui.Answer = "No";
			ui.Run(() =>
			{
				Form1 form = Ui.OpenInputPage();
				Ui.Field<CheckBox>(form, "CheckPing").Checked = false;
				Ui.Field<CheckBox>(form, "CheckLinux").Checked = false;
				Ui.Field<CheckBox>(form, "CheckASMAgent").Checked = false;
				for(int round = 0; round < 2; round++)
				{
					Ui.Enter(form, "Start", "127.0.0.1");
					Ui.Enter(form, "End", "127.0.0.1");
					Ui.Click(form, "Next");
					// Next is enabled again once the scan has ended.
					Assert.True(Ui.WaitFor(() => Ui.Field<Button>(form, "Next").Enabled, 30));
					Ui.Click(form, "Next");
					Assert.Equal("Finish", Ui.Page(form));
					if(round == 0)
					{
						// With the default choice on Finish, Next starts a new discovery: all
						// eight boxes are cleared and Next is disabled.
						Ui.Click(form, "Next");
						Assert.Equal("InputIPAddress", Ui.Page(form));
						Assert.Equal("", Ui.Field<TextBox>(form, "Start1").Text + Ui.Field<TextBox>(form, "End4").Text);
						Assert.False(Ui.Field<Button>(form, "Next").Enabled);
					}
				}
				Ui.Field<RadioButton>(form, "ExitRadio").Checked = true;
				// The first exit attempt gets No and the second gets Yes, which gives the two
				// notices checked below.
				Ui.Click(form, "Next");
				Assert.False(form.IsDisposed);
				ui.Answer = "Yes";
				Ui.Click(form, "Next");
				Assert.True(form.IsDisposed);
				Assert.Equal("Notice: Do you want to exit the program?|Notice: Do you want to exit the program?", string.Join("|", ui.Shown));
			});
		}
	}
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Discovery_Program;
using Xunit;

// The tests share the MOM store setting, PATH and the one X display, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Runs window code on a thread of its own, as the program's UI thread, and answers each
	/// message box that it shows with the button named by Answer.
	/// </summary>
	public class Ui
	{
		/// <summary>
		/// Each message box shown, as "caption: text".
		/// </summary>
		public List<string> Shown = new List<string>();
		public string Answer = "OK";

		/// <summary>
		/// Points MOM_STORE at a fresh copy of the given store (the shipped one when null) and
		/// returns its path.
		/// </summary>
		public static string UseStore(string xml)
		{
			string path = Path.GetTempFileName();
			if(xml == null)
				File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MomStore.xml"), path, true);
			else
				File.WriteAllText(path, xml);
			Environment.SetEnvironmentVariable("MOM_STORE", path);
			return path;
		}

		public static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
		}

		/// <summary>
		/// Offers each key to the box's KeyPress handlers and, unless they handle it, edits the
		/// box's text as the keyboard would.
		/// </summary>
		public static void Type(TextBox box, string keys)
		{
			MethodInfo onKeyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic);
			foreach(char key in keys)
			{
				KeyPressEventArgs e = new KeyPressEventArgs(key);
				onKeyPress.Invoke(box, new object[] { e });
				if(e.Handled)
					continue;
				if(key == '\b')
					box.Text = box.Text.Substring(0, Math.Max(0, box.Text.Length - 1));
				else if(box.Text.Length < box.MaxLength)
					box.Text += key;
			}
		}

		/// <summary>
		/// Types each octet of address into the four boxes, emptied first, whose names start with prefix.
		/// </summary>
		public static void Enter(Form form, string prefix, string address)
		{
			string[] octets = address.Split('.');
			for(int i = 0; i < 4; i++)
			{
				TextBox box = Field<TextBox>(form, prefix + (i + 1));
				box.Focus();
				box.Text = "";
				Type(box, octets[i]);
			}
		}

		/// <summary>
		/// Opens the wizard and goes on to its Input IP Address page.
		/// </summary>
		public static Form1 OpenInputPage()
		{
			Form1 form = new Form1();
			form.Show();
			Click(form, "Next");
			return form;
		}

		public static void Click(Form form, string button)
		{
			Field<Button>(form, button).PerformClick();
		}

		/// <summary>
		/// The names of the highlighted left-hand labels, that is of the current page.
		/// </summary>
		public static string Page(Form form)
		{
			List<string> pages = new List<string>();
			foreach(string name in new string[] { "Introduction", "InputIPAddress", "DiscoveryResult", "Finish" })
			{
				if(Field<Label>(form, name).BackColor == System.Drawing.Color.DarkBlue)
					pages.Add(name);
			}
			return string.Join(" ", pages);
		}

		public void Run(Action body)
		{
			Exception error = null;
			Thread thread = new Thread(() =>
			{
				System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
				timer.Interval = 50;
				timer.Tick += delegate { AnswerMessageBoxes(); };
				timer.Start();
				try
				{
					body();
				}
				catch(Exception e)
				{
					error = e;
				}
				timer.Dispose();
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			thread.Join();
			if(error != null)
				throw new Exception("On the UI thread", error);
		}

		/// <summary>
		/// Handles the window's messages until condition holds, for at most the given seconds.
		/// </summary>
		public static bool WaitFor(Func<bool> condition, int seconds)
		{
			DateTime end = DateTime.Now.AddSeconds(seconds);
			while(!condition() && DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			return condition();
		}

		private void AnswerMessageBoxes()
		{
			foreach(Form form in new List<Form>(Application.OpenForms.Cast<Form>()))
			{
				if(form.GetType().Name != "MessageBoxForm" || !form.Visible)
					continue;
				Shown.Add(form.Text + ": " + Field<string>(form, "msgbox_text"));
				foreach(Button button in Field<Button[]>(form, "buttons"))
				{
					if(button != null && button.Text.Replace("&", "") == Answer)
						button.PerformClick();
				}
			}
		}
	}
}

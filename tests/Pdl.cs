using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Personal_Data_Librarian;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Personal_Data_Librarian.Tests
{
	/// <summary>
	/// A Form1 created and loaded as Main does, on a UI thread of its own, with its private
	/// members reached by reflection. HOME is the tests' own folder (tests.runsettings), emptied for each start.
	/// </summary>
	public class Pdl : IDisposable
	{
		/// <summary>
		/// Personal follows HOME here, which tests.runsettings sets.
		/// </summary>
		public static readonly string Home = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
		public static readonly string Data = Path.Combine(Home, "Personal Data Librarian");
		public Form1 Form;

		/// <summary>Runs a test's body on a single-threaded apartment, as the program's UI runs.</summary>
		public static void Run(Action Body)
		{
			Exception Failure = null;
			// An exception left on a worker thread would end the test process rather than fail the
			// test. It is caught and rethrown on the caller's thread.
			Thread T = new Thread(() => { try { Body(); } catch (Exception E) { Failure = E; } });
			T.SetApartmentState(ApartmentState.STA);
			T.Start();
			T.Join();
			if (Failure != null)
				throw new TargetInvocationException(Failure.Message, Failure);
		}

		/// <summary>Empties HOME for a first start.</summary>
		public static void FreshHome()
		{
			// Guard before the recursive delete: a HOME not named for the tests is never removed.
			Assert.Contains("personal_data_librarian.tests", Home);
			if (Directory.Exists(Home))
				Directory.Delete(Home, true);
			Directory.CreateDirectory(Home);
		}

		/// <summary>Starts PDL; its folder watchers stay off unless the test watches.</summary>
		public static Pdl Start(bool Fresh = true, bool Watching = false)
		{
			if (Fresh)
				FreshHome();
			Pdl P = new Pdl();
			P.Form = new Form1();
			// Show and one pump run Load as Main's start would.
			P.Form.Show();
			Application.DoEvents();
			// The test's own file writes must not start imports.
			if (!Watching)
				P.Watchers(false);
			return P;
		}

		public void Dispose()
		{
			// Closing must not save, or the next Start(false) would load this library.
			Set("SaveOnExit", false);
			Watchers(false);
			if (!Form.IsDisposed)
				Form.Close();
			Form.Dispose();
			Application.DoEvents();
		}

		/// <summary>Switches My Documents' and the watched folders' watchers.</summary>
		public void Watchers(bool On)
		{
			Get<FileSystemWatcher>("DocumentWatcher").EnableRaisingEvents = On;
			foreach (ListViewItem L in Get<ListView>("WatchFolders").Items)
				((FileSystemWatcher)L.Tag).EnableRaisingEvents = On;
		}

		public T Get<T>(string Name)
		{
			return (T)typeof(Form1).GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
		}

		public void Set(string Name, object Value)
		{
			typeof(Form1).GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Form, Value);
		}

		public object Call(string Name, params object[] Args)
		{
			// Picks the overload by name, count and argument types, where null matches any
			// parameter. The first match wins.
			MethodInfo M = typeof(Form1).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
				.First(X => X.Name == Name && X.GetParameters().Length == Args.Length
					&& X.GetParameters().Select((P, I) => Args[I] == null || P.ParameterType.IsInstanceOfType(Args[I])).All(B => B));
			try
			{
				return M.Invoke(Form, Args);
			}
			catch (TargetInvocationException E)
			{
				// Unwrapped so Assert.Throws sees the method's own exception type.
				throw E.InnerException;
			}
		}

		/// <summary>Calls an event handler as the window would.</summary>
		public void Click(string Handler, EventArgs Args = null)
		{
			// The form stands as sender; handlers get EventArgs.Empty unless given args.
			Call(Handler, Form, Args ?? EventArgs.Empty);
		}

		/// <summary>
		/// Answers the next modal dialog: a timer started now finds it among the open forms,
		/// lets Answer fill or read it, and closes it with the button of that text.
		/// Returns what the dialog showed, its text and labels.
		/// </summary>
		public static Func<string> Modal(string Button, Action<Form> Answer = null)
		{
			string Shown = null;
			System.Windows.Forms.Timer T = new System.Windows.Forms.Timer();
			// A UI timer ticks inside the dialog's own message loop, so it runs while ShowDialog
			// blocks the test.
			T.Interval = 200;
			T.Tick += delegate
			{
				// The last modal form is the most recently shown dialog.
				Form Dialog = Application.OpenForms.Cast<Form>().LastOrDefault(F => F.Modal);
				if (Dialog == null)
					return;
				// Stopped first, so a dialog opened by the answer is not answered again.
				T.Stop();
				// Mono's message box draws its text itself: it is in a field of the form.
				Shown = Dialog.Text + "\n" + string.Join("\n", All(Dialog).Where(C => C is Label).Select(C => C.Text)
					.Concat(Dialog.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
						.Where(F => F.FieldType == typeof(string)).Select(F => (string)F.GetValue(Dialog))));
				if (Answer != null)
					Answer(Dialog);
				Press(Dialog, Button);
			};
			T.Start();
			// Reading also stops the timer, so it can't answer a later dialog. The result is null
			// if none showed.
			return () => { T.Stop(); return Shown; };
		}

		public static void Press(Control Dialog, string Button)
		{
			All(Dialog).OfType<Button>().First(B => B.Text == Button).PerformClick();
		}

		public static Control[] All(Control Parent)
		{
			// Depth first, each control before its children.
			return Parent.Controls.Cast<Control>().SelectMany(C => new[] { C }.Concat(All(C))).ToArray();
		}

		/// <summary>The category at the end of a path of names below a root.</summary>
		public static Category Find(Category Root, params string[] Names)
		{
			foreach (string Name in Names)
				Root = Root == null ? null : Root.Goto(Name);
			return Root;
		}

		public Category Attributes { get { return Get<Category>("RootStandardCategory"); } }
		public Category Temporary { get { return Get<Category>("RootTemporaryCategory"); } }
		public Category Categories { get { return Get<Category>("RootUserCategory"); } }
		public ItemCollection Items { get { return Get<ItemCollection>("Items"); } }
		public ListView ItemView { get { return Get<ListView>("ItemView"); } }

		/// <summary>The texts of the Items pane's rows, column Col.</summary>
		public string[] Rows(int Col = 0, string View = "ItemView")
		{
			return Get<ListView>(View).Items.Cast<ListViewItem>().Select(L => L.SubItems[Col].Text).ToArray();
		}

		/// <summary>Names of the items of a category.</summary>
		public static string[] Names(Category C)
		{
			// Sorted, so comparisons don't depend on insertion order.
			return C.Items.Values.Cast<Item>().Select(I => I.Name).OrderBy(N => N).ToArray();
		}

		/// <summary>Pumps the UI thread until Done or the time is up.</summary>
		public static bool Wait(Func<bool> Done, int Seconds = 10)
		{
			DateTime End = DateTime.Now.AddSeconds(Seconds);
			while (!Done() && DateTime.Now < End)
			{
				Application.DoEvents();
				Thread.Sleep(50);
			}
			// Checked once more, so a condition met right at the deadline still counts.
			return Done();
		}

		/// <summary>Writes a file under HOME and gives its path.</summary>
		public static string Write(string RelativePath, string Text = "some text")
		{
			string File = Path.Combine(Home, RelativePath);
			Directory.CreateDirectory(Path.GetDirectoryName(File));
			System.IO.File.WriteAllText(File, Text);
			return File;
		}
	}
}

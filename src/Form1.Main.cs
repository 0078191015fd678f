/*
 * Runs the main form only when no other process shares this program's process name.
 */
#region Using directives

using System;
using System.Diagnostics;
using System.Windows.Forms;
using Redemption;

#endregion

namespace Personal_Data_Librarian
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{
		[STAThread]
		static void Main()
		{
            Process pCurrent = Process.GetCurrentProcess();
            Process[] procs  = Process.GetProcessesByName(pCurrent.ProcessName);
            // The list includes this process itself, so a count of one means no other copy is
            // running; otherwise Main returns without opening a window.
            if (procs.Length == 1)
            {
				Application.Run( new Form1() );
			}
		}
	}
}

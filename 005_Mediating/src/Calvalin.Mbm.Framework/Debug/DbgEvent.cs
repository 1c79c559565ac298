/*
 * Represents one debug log record and converts it to and from a tab-separated line of six fields:
 * time stamp, thread id, severity, block, function and text. ToString writes severity and block as
 * integers, and Parse reads them back, also accepting severity as a text name. BlockText and
 * DisplayColor turn the block and severity into a display name and a WPF brush.
 */
namespace Calvalin.Mbm.Debug
{
	using System;
	using System.Windows.Media;

	public class DbgEvent
	{
		public string TimeStamp { get; set; }
		public string ThreadID { get; set; }
		public Calvalin.Mbm.Debug.Severity Severity { get; set; }
		public Calvalin.Mbm.Debug.Block Block { get; set; }
		public string Function { get; set; }
		public string Text { get; set; }

		/// <summary>
		/// Blocks not listed below, including values cast in by Parse from unparsable input, show
		/// as "Unknown".
		/// </summary>
		public string BlockText
		{
			get
			{
				Block block = this.Block;
				switch (block)
				{
					case Block.Global: return "Global";
					case Block.Transport: return "Transport";
					case Block.Core: return "Core";
					case Block.CoreApp: return "CoreApp";
					case Block.CoreCmd: return "CoreCmd";
					case Block.CoreAddon: return "CoreAddon";
					case Block.API: return "API";
					case Block.Logic: return "Logic";
					case Block.GUI: return "GUI";
					case Block.FwUpdater: return "FwUpdater";
					case Block.Custom: return "Custom";
					case Block.CppAPI: return "CppAPI";
					case Block.FwApp: return "FwApp";
					case Block.FwAcc: return "FwAcc";
					case Calvalin.Mbm.Debug.Block.DotNetDevice: return "Calvalin.Mbm.Device";
					case Calvalin.Mbm.Debug.Block.DotNetFramework: return "Calvalin.Mbm.Framework";
					case Calvalin.Mbm.Debug.Block.DotNetLogic: return "Calvalin.Mbm.Logic";
					case Calvalin.Mbm.Debug.Block.DotNetPresentation: return "Calvalin.Mbm.Presentation";

					default:
						break;
				}

				return "Unknown";
			}
		}

		/// <summary>
		/// Error and Critical share the same red; any severity not listed falls back to black.
		/// </summary>
		public Brush DisplayColor
		{
			get
			{
				Brush b = Brushes.Black;
				switch (this.Severity)
				{
					case Calvalin.Mbm.Debug.Severity.Verbose:
						b = Brushes.CornflowerBlue;
						break;
					case Calvalin.Mbm.Debug.Severity.Memory:
						b = Brushes.Fuchsia;
						break;
					case Calvalin.Mbm.Debug.Severity.At:
						b = Brushes.Green;
						break;
					case Calvalin.Mbm.Debug.Severity.Info:
						b = Brushes.Blue;
						break;
					case Calvalin.Mbm.Debug.Severity.Warning:
						b = Brushes.DarkOrange;
						break;
					case Calvalin.Mbm.Debug.Severity.Error:
						b = Brushes.Red;
						break;
					case Calvalin.Mbm.Debug.Severity.Critical:
						b = Brushes.Red;
						break;
					default:
						b = Brushes.Black;
						break;
				}
				return b;
			}
		}

		override public string ToString()
		{
			// Severity and block are written as integers so Parse can read them back with
			// int.Parse.
			return this.TimeStamp + "\t" + this.ThreadID + "\t" + ((int) this.Severity) + "\t" + ((int) this.Block) + "\t" + this.Function + "\t" + this.Text;
		}

		public static Calvalin.Mbm.Debug.DbgEvent Parse(string str)
		{
			char[] sep = {'\t'};
			// The limit of six keeps any further tabs inside Text; for example
			// "t\t1\t8\t3\tF\ta\tb" yields Text "a\tb", while a line with fewer than six fields
			// returns null.
			string[] tokens = str.Split(sep, 6);
			if (tokens.Length != 6)
				return null;

			int severity = -1, block = -1;

			try
			{
				// Non-numeric severities are matched against the text names below; an unmatched
				// name leaves severity at -1.
				severity = int.Parse(tokens[2]);
			}
			catch
			{
				if (tokens[2].Equals("VERBOSE"))
				 severity = 1;
				else if (tokens[2].Equals("INFO"))
					severity = 8;
				else if (tokens[2].Equals("AT"))
					severity = 4;
				else if (tokens[2].Equals("MEM"))
					severity = 2;
				else if (tokens[2].Equals("ERROR"))
					severity = 32;
				else if (tokens[2].Equals("CRITICAL"))
					severity = 64;
				else if (tokens[2].Equals("WARN"))
					severity = (int)Calvalin.Mbm.Debug.Severity.Warning;
			}
			try
			{
				// A non-numeric block stays -1 and is cast to Block without any check.
				block = int.Parse(tokens[3]);
			}
			catch
			{
			}

			DbgEvent e = new Calvalin.Mbm.Debug.DbgEvent()
				             {
					             TimeStamp = tokens[0],
					             ThreadID = tokens[1],
					             Severity = (Severity)severity,
					             Block = (Block)block,
					             Function = tokens[4],
					             Text = tokens[5]
				             };

			return e;
		}
	}
}

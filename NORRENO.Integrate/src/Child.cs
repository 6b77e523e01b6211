/*
 * Finds a fixed set of executables next to the running assembly, loads each by file path and
 * creates its named exported view type. Only views that implement IShareForm become Child entries,
 * and for each of those SetTitleIcon fills the title and icon. Any failure while loading, creating
 * or reading attributes is caught and swallowed, so a missing or broken file just yields no entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using NORRENO.UI.Share;
using System.Drawing;

namespace NORRENO.Integrate
{
	public class Child
	{
		public IShareForm Form { get; protected set; }
		public Assembly Assembly { get; protected set; }
		public string Title { get; protected set; }
		public Icon Icon { get; protected set; }

		public override string ToString()
		{
			return Title;
		}

		public static Child[] Load()
		{
			var viewTypes = new Dictionary<string, string>();
			viewTypes.Add("NORRENO-Basic.exe", "NORRENO.Basic.MainView");
			viewTypes.Add("NORRENO-Settings.exe", "NORRENO.Settings.MainView");
			viewTypes.Add("NORRENO-Waveform.exe", "NORRENO.Wf.MainView");
			viewTypes.Add("NORRENO-DnpMap.exe", "NORRENO.DnpMap.MainView");
			viewTypes.Add("NORRENO-IecMap.exe", "NORRENO.IecMap.MainView");
            viewTypes.Add("NORRENO-Modbus.exe", "NORRENO.Modbus.MainView");

			var list = new List<Child>();
			var folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			foreach (var path in viewTypes.Keys)
			{
				try
				{
					var assembly = Assembly.LoadFile(Path.Combine(folder, path));
					// The type name is matched case-insensitively. Because Select is lazy,
					// FirstOrDefault creates only the first match. If nothing matches, viewObj is
					// null and the child is dropped below.
					object viewObj = assembly
						.GetExportedTypes()
						.Where(type => string.Compare(type.FullName, viewTypes[path], StringComparison.CurrentCultureIgnoreCase) == 0)
						.Select(type => Activator.CreateInstance(type))
						.FirstOrDefault();

					var child = new Child();
					child.Assembly = assembly;
					child.Form = viewObj as IShareForm;
					if (child.Form != null)
					{
						SetTitleIcon(child, assembly);
						list.Add(child);
					}
				}
				catch { }
			}

			return list.ToArray();
		}

		private static void SetTitleIcon(Child ch, Assembly assembly)
        {
            #region 標題

            string title = "";
			try
			{
				title = (assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyTitleAttribute), true).SingleOrDefault() as System.Reflection.AssemblyTitleAttribute)?.Title ?? "";
			}
			catch { }

			string mode = string.Empty;
			try
			{
				// The mode is read from the host assembly, not the loaded one, so every child
				// title gets the same suffix.
				var attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(true);
				foreach (var attr in attributes)
				{
					var configAttr = attr as System.Reflection.AssemblyConfigurationAttribute;
					if (configAttr != null)
					{
						mode = configAttr.Configuration;
						break;
					}
				}
			}
			catch { mode = string.Empty; }

			// For example, "NORRENO Basic" with mode "Release" becomes "Basic : Release".
			if (title.StartsWith("NORRENO"))
			{
				// Seven is the length of the "NORRENO" prefix being removed.
				title = title.Substring(7).Trim();
			}

			if (!string.IsNullOrEmpty(mode))
			{
				ch.Title = string.Format("{0} : {1}", title, mode);
			}
			else
			{
				ch.Title = title;
			}

			#endregion

			try
			{
				// If extraction throws, Icon stays null while the title is kept.
				ch.Icon = Icon.ExtractAssociatedIcon(assembly.Location);
			}
			catch { }
		}
	}
}

// Example of the NORRENO.UI library: shows a waveform file (written by WaveResult.Save) in a
// WaveformGraph. Usage: WaveformViewer.exe FILE
using System;
using System.Windows.Forms;
using NORRENO.Base.Fields.DownloadWaveforms;
using NORRENO.UI.Controls;

namespace WaveformViewer
{
    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // Needs exactly one argument; any other count, or a null result from Load, goes to the
            // usage message.
            WaveResult wave = args.Length == 1 ? WaveResult.Load(args[0]) : null;
            if (wave == null)
            {
                MessageBox.Show("Usage: WaveformViewer.exe FILE\nFILE is a waveform file written by WaveResult.Save.", "Waveform Viewer");
                return;
            }
            // The graph fills the whole client area of a plain form created in code.
            var graph = new WaveformGraph { Dock = DockStyle.Fill };
            var form = new Form { Text = "Waveform Viewer - " + args[0], Width = 900, Height = 450 };
            form.Controls.Add(graph);
            graph.SetGraphPoints(wave);
            Application.Run(form);
        }
    }
}

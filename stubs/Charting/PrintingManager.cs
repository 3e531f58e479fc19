// Stand-in for the PrintingManager of System.Windows.Forms.DataVisualization.Charting:
// a real PrintDocument whose page is the chart, drawn to fit the margins.
using System;
using System.Drawing;
using System.Drawing.Printing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class PrintingManager
    {
        readonly Chart chart;

        public PrintingManager(Chart chart)
        {
            this.chart = chart;
            PrintDocument = new PrintDocument();
            PrintDocument.PrintPage += PrintDocument_PrintPage;
        }

        public PrintDocument PrintDocument { get; set; }

        public void PageSetup()
        {
            using (PageSetupDialog dialog = new PageSetupDialog { Document = PrintDocument })
                dialog.ShowDialog();
        }

        public void Print(bool showPrintDialog)
        {
            if (showPrintDialog)
            {
                using (PrintDialog dialog = new PrintDialog { Document = PrintDocument })
                    if (dialog.ShowDialog() != DialogResult.OK)
                        return;
            }
            PrintDocument.Print();
        }

        void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            using (Bitmap image = new Bitmap(Math.Max(1, chart.ClientSize.Width), Math.Max(1, chart.ClientSize.Height)))
            {
                using (Graphics g = Graphics.FromImage(image))
                    chart.DrawChart(g);
                float scale = Math.Min((float)e.MarginBounds.Width / image.Width, (float)e.MarginBounds.Height / image.Height);
                e.Graphics.DrawImage(image, e.MarginBounds.Left, e.MarginBounds.Top, image.Width * scale, image.Height * scale);
            }
        }
    }
}

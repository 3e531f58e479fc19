namespace TorvaLio
{
    /// <summary>
    /// What a .jft file holds: the title and axis labels, the error method, the row count and every cell's text
    /// </summary>
    public class TorvaLioFile
    {
        public string Title;
        public string XLabel;
        public string YLabel;
        public string ErrorMethod;
        public int RowCount;
        public string[][] Cells;
    }
}

// Stand-in for the maker's gantry and table renderers (NovelSPECTViewControl): framed areas that hold
// the positions they are given and draw nothing else.
using System.Windows.Controls;
using System.Windows.Media;

namespace NovelSPECTViewControl
{
    /// <summary>
    /// Told by the table view when the user drags the start or the end of the scan range.
    /// </summary>
    public interface NovelSPECTSideViewControlEventHandler
    {
        void OnScanStartPositionChanged(double startPosition);
        void OnScanEndPositionChanged(double endPosition);
    }

    public class NovelSPECTFrontViewControl : Border
    {
        public NovelSPECTFrontViewControl()
        {
            this.BorderBrush = Brushes.Gray;
            this.BorderThickness = new System.Windows.Thickness(1);
        }

        public double[] DetectorPosition { get; private set; }

        public void SetDetectorPosition(double r1, double x1, double y1, double a1, double x2, double y2, double a2)
        {
            DetectorPosition = new double[] { r1, x1, y1, a1, x2, y2, a2 };
        }
    }

    public class NovelSPECTSideViewControl : Border
    {
        public NovelSPECTSideViewControl()
        {
            this.BorderBrush = Brushes.Gray;
            this.BorderThickness = new System.Windows.Thickness(1);
        }

        public NovelSPECTSideViewControlEventHandler EventHandler { get; set; }
        public double ScanPositionOverlap { get; set; }
        public double ScanStartPosition { get; set; }
        public int ScanPositionCount { get; set; }
        public bool ScanByTableIn { get; set; }
    }
}

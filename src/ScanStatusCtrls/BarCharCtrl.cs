/*
 * Bar chart drawn on a Canvas. Points added with UpdateChart are kept, and each add or size change
 * clears the children and redraws every bar. Each point gets one bar in MaxValue_X equal slots
 * across the width, scaled so the largest Value fills the height. ClearPoints empties both the
 * list and the drawing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace NovelSPECTAcqParamControl.ScanStatusCtrls
{
    /// <summary>
    /// 柱状图：每个点一根柱，横向分为 MaxValue_X 格，高度按最大值缩放
    /// </summary>
    public class BarCharCtrl : Canvas
    {
        public class PointData
        {
            public int Index { get; set; }
            public double Value { get; set; }
        }

        private readonly List<PointData> m_points = new List<PointData>();

        public BarCharCtrl()
        {
            this.Background = Brushes.White;
            this.ClipToBounds = true;
            this.SizeChanged += (sender, e) => DrawPoints();
        }

        /// <summary>
        /// 横轴格数
        /// </summary>
        public double MaxValue_X { get; set; }

        public void ClearPoints()
        {
            m_points.Clear();
            this.Children.Clear();
        }

        public void UpdateChart(PointData pointData)
        {
            m_points.Add(pointData);
            DrawPoints();
        }

        private void DrawPoints()
        {
            this.Children.Clear();
            double maxValue = m_points.Count > 0 ? m_points.Max(p => p.Value) : 0;
            // Nothing is drawn while MaxValue_X is unset or no value is positive, so neither
            // division below is by zero.
            if (MaxValue_X <= 0 || maxValue <= 0)
            {
                return;
            }
            double barWidth = this.ActualWidth / MaxValue_X;
            foreach (PointData point in m_points)
            {
                // Example: width 400, MaxValue_X 20, height 200, largest value 100. Index 3 with
                // Value 50 gives a bar 100 high and 19 wide, at left 60 and top 100. Negative
                // values get zero height.
                double barHeight = this.ActualHeight * Math.Max(point.Value, 0) / maxValue;
                Rectangle bar = new Rectangle() { Width = Math.Max(barWidth - 1, 1), Height = barHeight, Fill = Brushes.SteelBlue };
                // Indexes at or past MaxValue_X land beyond the right edge and are clipped.
                SetLeft(bar, point.Index * barWidth);
                SetTop(bar, this.ActualHeight - barHeight);
                this.Children.Add(bar);
            }
        }
    }
}

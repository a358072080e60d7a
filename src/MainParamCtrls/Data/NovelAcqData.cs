/*
 * Holds the fixed choice lists that the acquisition parameter views bind to, each a list of
 * NovelValue pairs of display name and value string. A static constructor fills each list once,
 * before the first read of any static property. After that, a list is null only if a caller
 * assigns null. The lists are shared. AcqStopConditionGeneralModel copies DetectorInfos entries
 * into its own collections and filters them by Value.
 */
using NovelSPECTAcqDefine;
using System.Collections.Generic;

namespace NovelSPECTAcqParamControl.MainParamCtrls.Data
{
    public class NovelAcqData
    {
        /// <summary>
        /// Runs once, before the first access to any static member of the class. Init is its only
        /// call.
        /// </summary>
        static NovelAcqData()
        {
            Init();
        }

        private static void Init()
        {
            // The value codes are not in display order: milliseconds 2, seconds 0, minutes 1,
            // hours 3. AcqStopConditionGeneralModel switches on these same strings to validate and
            // convert stop times, so changing a code here changes which unit those switches apply.
            DateUnit = new List<NovelValue>()
            {
                new NovelValue(){ Name="毫秒",Value="2"},
                new NovelValue(){ Name="秒",Value="0"},
                new NovelValue(){ Name="分",Value="1"},
                new NovelValue(){ Name="小时",Value="3"}
            };
            // Whole-scan angle choices from 0 to 540 degrees. Each Value is the plain degree
            // number.
            TotalAngles = new List<NovelValue>()
            {
                new NovelValue(){ Name="0°",Value="0"},
                new NovelValue(){ Name="45°",Value="45"},
                new NovelValue(){ Name="90°",Value="90"},
                new NovelValue(){ Name="180°",Value="180"},
                new NovelValue(){ Name="270°",Value="270"},
                new NovelValue(){ Name="360°",Value="360"},
                new NovelValue(){ Name="540°",Value="540"}
            };
            // Offers both directions in 45 degree steps from -270 to 270. The negative Values
            // carry a leading minus.
            Angles = new List<NovelValue>()
            {
                new NovelValue(){ Name="0°",Value="0"},
                new NovelValue(){ Name="45°",Value="45"},
                new NovelValue(){ Name="90°",Value="90"},
                new NovelValue(){ Name="135°",Value="135"},
                new NovelValue(){ Name="180°",Value="180"},
                new NovelValue(){ Name="225°",Value="225"},
                new NovelValue(){ Name="270°",Value="270"},
                new NovelValue(){ Name="-45°",Value="-45"},
                new NovelValue(){ Name="-90°",Value="-90"},
                new NovelValue(){ Name="-135°",Value="-135"},
                new NovelValue(){ Name="-180°",Value="-180"},
                new NovelValue(){ Name="-225°",Value="-225"},
                new NovelValue(){ Name="-270°",Value="-270"}
            };

            // Per-frame step choices in degrees. 10 is the only step above 6.
            FrameAngle = new List<NovelValue>()
            {
                new NovelValue(){ Name="1°",Value="1"},
                new NovelValue(){ Name="2°",Value="2"},
                new NovelValue(){ Name="3°",Value="3"},
                new NovelValue(){ Name="4°",Value="4"},
                new NovelValue(){ Name="5°",Value="5"},
                new NovelValue(){ Name="6°",Value="6"},
                new NovelValue(){ Name="10°",Value="10"}
            };

            // Rotation speed units: seconds per turn is 0 and minutes per turn is 1.
            RotationUnit = new List<NovelValue>()
            {
                new NovelValue(){ Name="秒/转",Value="0"},
                new NovelValue(){ Name="分/转",Value="1"}
            };

            // These entries, like NavelMatrix and EnergyPresets, set only Name and leave Value at
            // whatever NovelValue gives it, so only the name tells them apart.
            DosageUnit = new List<NovelValue>()
            {
                new NovelValue(){ Name="Tc99m sc 120"},
                new NovelValue(){ Name="Tc99m sc 140"}
            };

            // Values 0 and 1 are the single detectors, 2 is both detectors and 3 is either one,
            // and the list puts 3 before 2. UpdateDetectorDataSource matches on these strings. It
            // keeps only the matching entry for 0 or 1 and all four for any value of 2 or more.
            DetectorInfos = new List<NovelValue>()
            {
                new NovelValue(){Name="探头一",Value="0"},
                new NovelValue(){Name="探头二",Value="1"},
                new NovelValue(){Name="任意探头",Value="3"},
                new NovelValue(){Name="两个探头",Value="2"},
            };

            NavelMatrix = new List<NovelValue>()
            {
                new NovelValue(){ Name="256*512"},
                new NovelValue(){ Name="256*1024"},
                new NovelValue(){ Name="512*1024"},
            };

            EnergyPresets = new List<NovelValue>()
            {
                new NovelValue(){ Name="Tc99m SC [140 and 120]"},
            };

            // Patient position codes 0 to 4: supine, prone, left lateral, right lateral and
            // standing.
            PatientPositionType = new List<NovelValue>()
            {
                new NovelValue(){ Name="仰卧", Value="0"},
                new NovelValue(){ Name="俯卧", Value="1"},
                new NovelValue(){ Name="左侧卧", Value="2"},
                new NovelValue(){ Name="右侧卧", Value="3"},
                new NovelValue(){ Name="站立", Value="4"},
            };

            // Orientation codes 0 to 5: head first, feet first, inward, outward, left and right.
            PatientOrientationType = new List<NovelValue>()
            {
                new NovelValue(){ Name="头先进", Value="0"},
                new NovelValue(){ Name="脚先进", Value="1"},
                new NovelValue(){ Name="向内", Value="2"},
                new NovelValue(){ Name="向外", Value="3"},
                new NovelValue(){ Name="向左", Value="4"},
                new NovelValue(){ Name="向右", Value="5"},
            };

            // Clockwise is 0 and counterclockwise is 1.
            RotationOrientationType = new List<NovelValue>()
            {
                new NovelValue(){ Name="顺时针", Value="0"},
                new NovelValue(){ Name="逆时针", Value="1"},
            };
        }

        /// <summary>
        /// The setters are public, so any caller can replace a whole list for every later reader,
        /// and the values from Init are then lost.
        /// </summary>
        public static List<NovelValue> DateUnit { get; set; }
        public static List<NovelValue> Angles { get; set; }
        public static List<NovelValue> TotalAngles { get; set; }
        public static List<NovelValue> FrameAngle { get; set; }
        public static List<NovelValue> RotationUnit { get; set; }
        public static List<NovelValue> DosageUnit { get; set; }
        public static List<NovelValue> DetectorInfos { get; set; }
        public static List<NovelValue> NavelMatrix { get; set; }
        public static List<NovelValue> EnergyPresets { get; set; }
        public static List<NovelValue> PatientPositionType { get; set; }
        public static List<NovelValue> PatientOrientationType { get; set; }
        public static List<NovelValue> RotationOrientationType { get; set; }
    }
}

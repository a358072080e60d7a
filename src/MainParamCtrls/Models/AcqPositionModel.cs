/*
 * Holds the patient-positioning and table-range settings for a SPECT acquisition as bindable
 * properties whose setters raise PropertyChanged. SetParams loads a NovelScanLocationParam into
 * these properties, and GetParams writes them back, translating the string codes held by the
 * position, orientation and probe-mode selectors to and from the parameter's enum values. Changing
 * the patient position or detector mode rebuilds the orientation list from NovelSPECTAcqConfig.
 * Toggling the extender recomputes the allowed scan range and runs a callback registered through
 * OnScanExtenderChanged. Start and end table positions arrive as raw values, are divided by ten
 * and kept as strings cut to one decimal, and the start is clamped to the range before the end is
 * derived from bed count, detector width and overlap.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using NovelMedicalPlatformConfigNS;
using NovelSPECTAcqDefine;
using NovelSPECTAcqParamControl.MainParamCtrls.ViewModels;

namespace NovelSPECTAcqParamControl.MainParamCtrls.Models
{
    /// <summary>
    ///     定位信息
    /// </summary>
    public class AcqPositionModel : BaseViewModel, NovelSPECTViewControl.NovelSPECTSideViewControlEventHandler
    {
        /// <summary>
        ///     探头参数
        /// </summary>
        private double tableHeight = SPECTAcqParamFun.dTableHeightDefault;

        /// <summary>
        ///     病人FOV宽度
        /// </summary>
        private double fieldOfViewDimensions =
            Convert.ToDouble(NovelMedicalPlatformConfig.Instance().GetAttributeValue("SystemConfig\\ScanConfig\\FieldOfViewDimensions",
                 "Height")) / 10.0;

        /// <summary>
        /// Extender offset, read once from the configuration when the object is built and divided
        /// by ten like the field-of-view height. ScanOnExtenderChanged and ValidateStartPosition
        /// add it to DetectorWidth to decide how far below zero the scan start may go when the
        /// extender is in use.
        /// </summary>
        private double SPECTBedMoveOffset =
            NovelMedicalPlatformConfig.Instance().GetConfigValueDouble("SystemConfig\\ScanConfig\\SPECTBedMoveOffset") / 10.0;

        /// <summary>
        /// Length of one bed step. CalcTablePosition adds it to the start for a single bed, and
        /// moveLength multiplies it by BedNumber. It is the configured field-of-view height divided
        /// by ten and stays fixed for the life of the object.
        /// </summary>
        public double DetectorWidth => fieldOfViewDimensions;

        /// <summary>
        /// Backing collection that UpdateOrientationsDataSource fills and then hands to
        /// PatientOrientationsDataSource. After the first non-empty fill, both refer to the same
        /// instance, so clearing the public property empties this one too.
        /// </summary>
        private ObservableCollection<NovelSPECTAcqConfigItem> patientOrientationsDataSource { get; set; } =
            new ObservableCollection<NovelSPECTAcqConfigItem>();

        /// <summary>
        ///     Starting Angle
        /// </summary>
        public List<NovelValue> StartingAngleSource { get; set; } = new List<NovelValue>();

        /// <summary>
        ///     病员体位
        /// </summary>
        private ObservableCollection<NovelSPECTAcqConfigItem> _PatientPositionsDataSource;

        public ObservableCollection<NovelSPECTAcqConfigItem> PatientPositionsDataSource
        {
            get { return _PatientPositionsDataSource; }
            set
            {
                _PatientPositionsDataSource = value;
                OnPropertyChanged("PatientPositionsDataSource");
            }
        }

        /// <summary>
        ///     病员体位
        /// </summary>
        private string patientPositionType;

        /// <summary>
        /// Position code as a numeric string ("0" to "6" when set by SetParams). Every assignment
        /// rebuilds the orientation list for the new position and the current DetectorMode.
        /// Convert.ToInt32 turns a null code into 0 and throws FormatException on a non-numeric
        /// one.
        /// </summary>
        public string PatientPositionType
        {
            get { return patientPositionType; }
            set
            {
                patientPositionType = value;
                OnPropertyChanged("PatientPositionType");
                UpdateOrientationsDataSource(Convert.ToInt32(patientPositionType), DetectorMode);
            }
        }

        /// <summary>
        ///     病员体位
        /// </summary>
        private ObservableCollection<NovelSPECTAcqConfigItem> _PatientOrientationsDataSource;


        public ObservableCollection<NovelSPECTAcqConfigItem> PatientOrientationsDataSource
        {
            get { return _PatientOrientationsDataSource; }
            set
            {
                _PatientOrientationsDataSource = value;
                OnPropertyChanged("PatientOrientationsDataSource");
            }
        }

        /// <summary>
        ///     病员体位
        /// </summary>
        private string patientOrientationType;

        /// <summary>
        /// Orientation code as a numeric string. GetParams maps "0" to "5" onto
        /// NovelPatientOrientationType values, and UpdateOrientationsDataSource saves and
        /// re-assigns it while the list is rebuilt.
        /// </summary>
        public string PatientOrientationType
        {
            get { return patientOrientationType; }
            set
            {
                patientOrientationType = value;
                OnPropertyChanged("PatientOrientationType");
            }
        }

        private string _ProbeModeType;
        /// <summary>
        /// Holds the Name of the selected ProbeModeDataSource entry, not its numeric code.
        /// GetParams and SetParams translate between the two through the entry's Value.
        /// </summary>
        public string ProbeModeType
        {
            get { return _ProbeModeType; }
            set
            {
                _ProbeModeType = value;
                OnPropertyChanged("ProbeModeType");
            }
        }

        private ObservableCollection<NovelValue> _ProbeModeDataSource;
        public ObservableCollection<NovelValue> ProbeModeDataSource
        {
            get { return _ProbeModeDataSource; }
            set
            {
                _ProbeModeDataSource = value;
                OnPropertyChanged("ProbeModeDataSource");
            }
        }


        /// <summary>
        ///     探头模式
        /// </summary>
        private NovelScanLocationParam.GantryDetectorMode detectorMode;

        /// <summary>
        /// Setting the mode also rebuilds the orientation list, using the current
        /// PatientPositionType (0 while that is still null). SetParams does not assign this
        /// property, so the lists it builds use whatever mode is already set.
        /// </summary>
        public NovelScanLocationParam.GantryDetectorMode DetectorMode
        {
            get { return detectorMode; }
            set
            {
                detectorMode = value;
                OnPropertyChanged("DetectorMode");
                UpdateOrientationsDataSource(Convert.ToInt32(patientPositionType), DetectorMode);
            }
        }

        /// <summary>
        ///     IsContourTracing
        /// </summary>
        private bool isContourTracing;

        public bool IsContourTracing
        {
            get { return isContourTracing; }
            set
            {
                isContourTracing = value;
                OnPropertyChanged("IsContourTracing");
            }
        }

        /// <summary>
        ///     床位置（mm）
        /// </summary>
        private double tablePosition;

        /// <summary>
        /// Copied to and from locationParam.nTableTraverse by GetParams and SetParams.
        /// </summary>
        public double TablePosition
        {
            get { return tablePosition; }
            set
            {
                tablePosition = value;
                OnPropertyChanged("TablePosition");
            }
        }

        /// <summary>
        ///     床高度（mm）
        /// </summary>
        public double TableHeight
        {
            get { return tableHeight; }
            set
            {
                tableHeight = value;
                OnPropertyChanged("TableHeight");
            }
        }

        private string strBodyPart;

        /// <summary>
        ///     采集体位
        /// </summary>
        private string strScanPart;

        public string ScanPart
        {
            get { return strScanPart; }
            set
            {
                strScanPart = value;
                OnPropertyChanged("ScanPart");
            }
        }

        /// <summary>
        ///     轨道追踪可见性
        /// </summary>
        private Visibility contourTracingVisibility;

        public Visibility ContourTracingVisibility
        {
            get { return contourTracingVisibility; }
            set
            {
                contourTracingVisibility = value;
                OnPropertyChanged("ContourTracingVisibility");
            }
        }

        /// <summary>
        ///     采集起始位置。
        /// </summary>
        private string startTablePosition;

        /// <summary>
        /// Start position as text. The setter passes it through GetNumValue, so the stored value
        /// keeps at most one digit after the last dot, and null or empty becomes null.
        /// </summary>
        public string StartTablePosition
        {
            get { return startTablePosition; }
            set
            {
                startTablePosition = GetNumValue(value);
                OnPropertyChanged("StartTablePosition");
            }
        }

        /// <summary>
        ///     采集终止位置。
        /// </summary>
        private string endTablePosition;

        /// <summary>
        /// End position as text, cut to one decimal like the start. CalcTablePosition writes it
        /// from the clamped start, while OnScanEndPositionChanged writes it directly without
        /// clamping.
        /// </summary>
        public string EndTablePosition
        {
            get { return endTablePosition; }
            set
            {
                endTablePosition = GetNumValue(value.ToString(), 1);
                OnPropertyChanged("EndTablePosition");
            }
        }

        /// <summary>
        /// Cuts, without rounding, the text after the last dot to num digits. With num 1, "12.345"
        /// has LastIndexOf 2, so length is 2+1+1 = 4, giving "12.3". "12.3" is already 4 long and
        /// comes back as is. "12." and strings with no dot are returned unchanged, and null or
        /// empty gives null.
        /// </summary>
        private string GetNumValue(string value, int num = 1)
        {
            if (String.IsNullOrEmpty(value))
            {
                return null;
            }

            string valueResult = value;

            if (valueResult.Contains(".") && !valueResult.EndsWith("."))
            {
                int length = valueResult.LastIndexOf('.') + 1 + num;

                // Caps the length for fractions shorter than num, such as "5.2" with num 2, where
                // a length of 4 would pass the end of the 3-character string.
                if (length > valueResult.Length)
                {
                    length = valueResult.Length;
                }
                valueResult = value.Substring(0, length);
            }

            return valueResult;
        }
        /// <summary>
        ///     获取采集方向。
        /// </summary>
        private int scanDirection;

        /// <summary>
        /// A value of 0 means the beds advance upward from the start: the end is start plus
        /// moveLength, and the start is clamped from the top. Any other value means they advance
        /// downward.
        /// </summary>
        public int ScanDirection
        {
            get { return scanDirection; }
            set
            {
                scanDirection = value;
                OnPropertyChanged("ScanDirection");
            }
        }

        /// <summary>
        ///     获取多床重叠范围。
        /// </summary>
        private int overlappingRange;

        /// <summary>
        /// Overlap subtracted once for each joint between beds. It only matters when BedNumber is
        /// above 1, since with one bed the factor BedNumber - 1 is zero.
        /// </summary>
        public int OverlappingRange
        {
            get { return overlappingRange; }
            set
            {
                overlappingRange = value;
                OnPropertyChanged("OverlappingRange");
            }
        }

        /// <summary>
        ///     获取床数。
        /// </summary>
        private int bedNumber;

        /// <summary>
        /// Zero or negative input is stored as 1, which keeps the (BedNumber - 1) overlap factor
        /// from going negative.
        /// </summary>
        public int BedNumber
        {
            get { return bedNumber; }
            set
            {
                bedNumber = value;
                bedNumber = Math.Max(bedNumber, 1);
                OnPropertyChanged("BedNumber");
            }
        }

        /// <summary>
        /// 扩展架已开
        /// </summary>
        private bool bIsScanOnExtenderEnable;
        /// <summary>
        /// Setting this recomputes ScanPositionMin and ScanPositionMax and then runs the callback
        /// registered with OnScanExtenderChanged, even when the value has not changed.
        /// </summary>
        public bool IsScanOnExtenderEnable
        {
            get { return bIsScanOnExtenderEnable; }
            set
            {
                bIsScanOnExtenderEnable = value;
                OnPropertyChanged("IsScanOnExtenderEnable");
                ScanOnExtenderChanged();
            }
        }

        /// <summary>
        ///     获取或设置Scanlocation控件可见性。
        /// </summary>
        private Visibility scanlocationVisibility;

        public Visibility ScanlocationVisibility
        {
            get { return scanlocationVisibility; }
            set
            {
                scanlocationVisibility = value;
                OnPropertyChanged("ScanlocationVisibility");
            }
        }

        private double r1;

        public double R1
        {
            get { return r1; }
            set
            {
                r1 = value;
                OnPropertyChanged("R1");
            }
        }

        private double x1;

        public double X1
        {
            get { return x1; }
            set
            {
                x1 = value;
                OnPropertyChanged("X1");
            }
        }

        private double x2;

        public double X2
        {
            get { return x2; }
            set
            {
                x2 = value;
                OnPropertyChanged("X2");
            }
        }

        private double r2;

        public double R2
        {
            get { return r2; }
            set
            {
                r2 = value;
                OnPropertyChanged("R2");
            }
        }

        private double y2;

        public double Y2
        {
            get { return y2; }
            set
            {
                y2 = value;
                OnPropertyChanged("Y2");
            }
        }

        private double y1;

        public double Y1
        {
            get { return y1; }
            set
            {
                y1 = value;
                OnPropertyChanged("Y1");
            }
        }

        private double a1;

        public double A1
        {
            get { return a1; }
            set
            {
                a1 = value;
                OnPropertyChanged("A1");
            }
        }

        private double a2;

        public double A2
        {
            get { return a2; }
            set
            {
                a2 = value;
                OnPropertyChanged("A2");
            }
        }

        private double scanPositionMin = 0; //mm

        /// <summary>
        /// Lower bound exposed for binding. ScanOnExtenderChanged sets it to 0, or to minus (offset
        /// plus detector width) when the extender is on.
        /// </summary>
        public double ScanPositionMin
        {
            get { return scanPositionMin; }
            set
            {
                scanPositionMin = value;
                OnPropertyChanged("ScanPositionMin");
            }
        }

        private double scanPositionMax = 200; //mm

        public double ScanPositionMax
        {
            get { return scanPositionMax; }
            set
            {
                scanPositionMax = value;
                OnPropertyChanged("ScanPositionMax");
            }
        }

        private double dStartingAngle;

        public double StartingAngle
        {
            get
            {
                return dStartingAngle;
            }

            set
            {
                dStartingAngle = value;
                OnPropertyChanged("StartingAngle");
            }
        }

        /// <summary>
        /// Copies the model into locationParam and always returns true. Selector codes that match
        /// no case leave the matching field of locationParam as it was, so the caller's earlier
        /// contents show through. These include an unknown probe-mode name, an unparsable Value,
        /// and an orientation or position code outside 0 to 5.
        /// </summary>
        public bool GetParams(ref NovelScanLocationParam locationParam)
        {
            locationParam.dStartingAngle = this.StartingAngle;
            locationParam.nTableTraverse = this.TablePosition;
            //
            //  探头模式
            //
            if ((null != ProbeModeDataSource) && (0 < ProbeModeDataSource.Count))
            {
                // The first entry whose Name equals ProbeModeType and whose Value is non-empty
                // decides the mode; entries with the right name but an empty Value are passed
                // over. If that Value does not parse as an integer, the loop still stops and
                // eDetectorMode is kept.
                foreach (var item in ProbeModeDataSource)
                {
                    if (item.Name == this.ProbeModeType)
                    {
                        if (!String.IsNullOrEmpty(item.Value))
                        {
                            int type;
                            if (Int32.TryParse(item.Value, out type))
                            {
                                locationParam.eDetectorMode = (NovelScanLocationParam.GantryDetectorMode)type;
                            }

                            break;
                        }

                    }
                }
            }

            //
            // 体位信息
            //
            if (null != this.PatientOrientationType)
            {
                // Convert.ToInt32 throws FormatException for a non-numeric code. Code "6", which
                // SetParams writes for LeftKneeChest, has no case here, so that orientation is not
                // written back.
                switch (Convert.ToInt32(this.PatientOrientationType))
                {
                    //仰卧
                    case 0:
                        locationParam.ePatientOrienType = NovelScanLocationParam.NovelPatientOrientationType.Supine;
                        break;
                    case 1:
                        locationParam.ePatientOrienType = NovelScanLocationParam.NovelPatientOrientationType.Prone;
                        break;
                    case 2:
                        locationParam.ePatientOrienType = NovelScanLocationParam.NovelPatientOrientationType.LeftLying;
                        break;
                    case 3:
                        locationParam.ePatientOrienType = NovelScanLocationParam.NovelPatientOrientationType.RightLying;
                        break;
                    case 4:
                        locationParam.ePatientOrienType = NovelScanLocationParam.NovelPatientOrientationType.FlatHead;
                        break;
                    case 5:
                        locationParam.ePatientOrienType = NovelScanLocationParam.NovelPatientOrientationType.FlatFoot;
                        break;
                }
            }
            //
            // 体位定位
            //
            if (null != this.PatientPositionType)
            {
                // Reverses the SetParams mapping for codes 0 to 5. Code "6", written for Landmark,
                // has no case here and leaves ePatientPosType unchanged.
                switch (Convert.ToInt32(this.PatientPositionType))
                {
                    case 0:
                        locationParam.ePatientPosType = NovelScanLocationParam.NovelPatientPositionType.HeadFirst;
                        break;
                    case 1:
                        locationParam.ePatientPosType = NovelScanLocationParam.NovelPatientPositionType.FeetFirst;
                        break;
                    case 2:
                        locationParam.ePatientPosType = NovelScanLocationParam.NovelPatientPositionType.HeadFirstProne;
                        break;
                    case 3:
                        locationParam.ePatientPosType = NovelScanLocationParam.NovelPatientPositionType.HeadFirstSupine;
                        break;
                    case 4:
                        locationParam.ePatientPosType = NovelScanLocationParam.NovelPatientPositionType.FeetFirstProne;
                        break;
                    case 5:
                        locationParam.ePatientPosType = NovelScanLocationParam.NovelPatientPositionType.FeetFirstSupine;
                        break;
                }
            }
            locationParam.dStartingAngle = this.StartingAngle;
            locationParam.bScanOnExtender = this.IsScanOnExtenderEnable;
            // Body contour is sent only when the contour option is both visible and set. If the
            // flag is left set while the option is Hidden or Collapsed, it does not enable it.
            locationParam.bBodyContour = this.ContourTracingVisibility == Visibility.Visible && this.IsContourTracing;
            return true;
        }

        /// <summary>
        /// 设置定位参数
        /// </summary>
        /// <param name="locationParam"></param>
        /// <returns></returns>
        public bool SetParams(NovelScanLocationParam locationParam)
        {
            //
            // 明确成像位置信息
            //
            this.StartingAngle = locationParam.dStartingAngle;
            // Each assignment in this method goes through a property setter, so PropertyChanged
            // fires and side effects run. The position setter rebuilds the orientations, and the
            // extender setter recomputes the scan range and runs its callback.
            this.TablePosition = locationParam.nTableTraverse;
            //
            // Probe Mode
            //
            if ((null != ProbeModeDataSource) && (0 < ProbeModeDataSource.Count))
            {
                // Reverse lookup: the first entry whose Value equals the mode's integer as text
                // sets ProbeModeType to that entry's Name. For example, a mode whose integer is 2
                // matches an entry with Value "2". With no match, or a null or empty source,
                // ProbeModeType keeps its previous name.
                foreach (NovelValue item in ProbeModeDataSource)
                {
                    if (!string.IsNullOrEmpty(item.Value))
                    {
                        if (item.Value.Equals(((int)(locationParam.eDetectorMode)).ToString()))
                        {
                            this.ProbeModeType = item.Name;
                            break;
                        }

                    }
                }
            }

            //
            //  体位定位
            //
            switch (locationParam.ePatientPosType)
            {
                // Each case assigns through PatientPositionType, whose setter already rebuilds the
                // orientation list. A position not listed here leaves the code unchanged and
                // causes no rebuild from the setter.
                case NovelScanLocationParam.NovelPatientPositionType.HeadFirst:
                    PatientPositionType = "0";
                    break;
                case NovelScanLocationParam.NovelPatientPositionType.FeetFirst:
                    PatientPositionType = "1";
                    break;
                case NovelScanLocationParam.NovelPatientPositionType.HeadFirstProne:
                    PatientPositionType = "2";
                    break;
                case NovelScanLocationParam.NovelPatientPositionType.HeadFirstSupine:
                    PatientPositionType = "3";
                    break;
                case NovelScanLocationParam.NovelPatientPositionType.FeetFirstProne:
                    PatientPositionType = "4";
                    break;
                case NovelScanLocationParam.NovelPatientPositionType.FeetFirstSupine:
                    PatientPositionType = "5";
                    break;
                case NovelScanLocationParam.NovelPatientPositionType.Landmark:
                    PatientPositionType = "6";
                    break;
            }
            //
            // Orientation
            //
            this.UpdateOrientationsDataSource(Convert.ToInt32(locationParam.ePatientPosType), this.DetectorMode);

            // The orientation is assigned only after the list holds the entries for the new
            // position, so its PropertyChanged is raised against the refreshed items.
            switch (locationParam.ePatientOrienType)
            {
                case NovelScanLocationParam.NovelPatientOrientationType.Supine:
                    PatientOrientationType = "0";
                    break;
                case NovelScanLocationParam.NovelPatientOrientationType.Prone:
                    PatientOrientationType = "1";
                    break;
                case NovelScanLocationParam.NovelPatientOrientationType.LeftLying:
                    PatientOrientationType = "2";
                    break;
                case NovelScanLocationParam.NovelPatientOrientationType.RightLying:
                    PatientOrientationType = "3";
                    break;
                case NovelScanLocationParam.NovelPatientOrientationType.FlatHead:
                    PatientOrientationType = "4";
                    break;
                case NovelScanLocationParam.NovelPatientOrientationType.FlatFoot:
                    PatientOrientationType = "5";
                    break;
                case NovelScanLocationParam.NovelPatientOrientationType.LeftKneeChest:
                    PatientOrientationType = "6";
                    break;

            }

            //
            // 扩展架
            //
            IsScanOnExtenderEnable = locationParam.bScanOnExtender;
            //
            // 外围轨迹
            //
            IsContourTracing = locationParam.bBodyContour;

            //
            //  床高度
            //
            if (locationParam.bDefaultAcqTableHeight)
            {
                // bDefaultAcqTableHeight chooses the default height carried in the parameter over
                // the per-scan nTableHeight.
                this.TableHeight = locationParam.nDefaultTableHeight;
            }
            else
            {
                this.TableHeight = locationParam.nTableHeight;
            }

            if (locationParam.bDefaultAcqTableHeight)
            {
                TableHeight = locationParam.nDefaultTableHeight;
            }
            else
            {
                TableHeight = locationParam.nTableHeight;
            }

            return true;
        }

        /// <summary>
        ///     重新更新体位数据集合
        /// </summary>
        private void UpdateOrientationsDataSource(int positionID, NovelScanLocationParam.GantryDetectorMode detectorMode)
        {
            // Saves the orientation code first and re-assigns it after the rebuild. This way
            // PatientOrientationType ends with its old value and raises PropertyChanged again once
            // the new items are in place.
            var strTemp = PatientOrientationType;

            // When the configuration returns null, the old list is kept untouched. An empty array
            // clears the list, if one is already assigned, and leaves it empty.
            NovelSPECTAcqConfigItem[] items =
                NovelSPECTAcqDefine.NovelSPECTAcqConfig.Instance.GetPatientOrientations((NovelScanLocationParam.NovelPatientPositionType)positionID, detectorMode);
            if (null != items)
            {
                if (null != PatientOrientationsDataSource)
                {
                    PatientOrientationsDataSource.Clear();
                }

                foreach (var item in items)
                {
                    // Adds go to the private backing collection. The reassignment inside the loop
                    // raises PropertyChanged on PatientOrientationsDataSource once per item, and
                    // on the first fill it is what links the public property to that collection.
                    patientOrientationsDataSource.Add(item);
                    PatientOrientationsDataSource = patientOrientationsDataSource;
                }
            }

            PatientOrientationType = strTemp;
        }

        public Action<AcqPositionModel> PositionAction;
        /// <summary>
        /// Registers the single callback run at the end of ScanOnExtenderChanged. A later call
        /// replaces the earlier one, and passing null removes it, since the call uses ?.Invoke.
        /// </summary>
        public void OnScanExtenderChanged(Action action)
        {
            ScanOnExtender = action;
        }

        private Action ScanOnExtender;
        private void ScanOnExtenderChanged()
        {
            // The upper bound stays 200 either way; only the lower bound moves. For example, with
            // DetectorWidth 40 and SPECTBedMoveOffset 30, the extender gives a range of -70 to
            // 200, and otherwise the range is 0 to 200.
            if (IsScanOnExtenderEnable)
            {
                ScanPositionMin = -(SPECTBedMoveOffset + DetectorWidth);
                ScanPositionMax = 200;
            }
            else
            {
                ScanPositionMin = 0;
                ScanPositionMax = 200;
            }

            ScanOnExtender?.Invoke();
        }

        /// <summary>
        /// Scales the incoming value by one tenth, formats it with two decimals and lets the setter
        /// cut it to one, then recomputes the end. For example, 123.456 becomes 12.3456, then
        /// "12.35" after F2 (which rounds), then "12.3" after GetNumValue.
        /// </summary>
        public void OnScanStartPositionChanged(double startPosition)
        {
            StartTablePosition = (startPosition / 10.0).ToString("F2");
            CalcTablePosition();
        }

        public void OnScanEndPositionChanged(double endPosition)
        {
            // Scales by one tenth and stores the result without clamping and without touching the
            // start. GetNumValue then cuts the full ToString text, so 1234.5 ends up as "123.4".
            EndTablePosition = (endPosition / 10.0).ToString();
        }

        /// <summary>
        /// Normalises and clamps StartTablePosition, then derives EndTablePosition from it. It
        /// returns early while the start is empty or is a lone "-", so a minus sign on its own is
        /// left alone rather than parsed.
        /// </summary>
        public void CalcTablePosition()
        {
            if ((string.IsNullOrEmpty(StartTablePosition)) || ((StartTablePosition.Contains("-")) && (StartTablePosition.Length <= 1)))
            {
                return;
            }

            // Without the extender, negative starts are not allowed, and the minus sign is dropped
            // rather than clamped. For example, "-12.5" becomes " 12.5" after the Replace and
            // "12.5" after Trim, not 0.
            if (!IsScanOnExtenderEnable)
            {
                if (!string.IsNullOrEmpty(StartTablePosition))
                {
                    if (StartTablePosition.StartsWith("-"))
                    {
                        StartTablePosition = StartTablePosition.Replace('-', ' ').Trim();
                    }
                }
            }

            ValidateStartPosition(StartTablePosition);
            // With more than one bed, the end is one moveLength beyond the start in the
            // ScanDirection. For example, start 10, DetectorWidth 40, three beds and overlap 5
            // give 3*40 - 2*5 = 110, so the end is 120 for direction 0. With another direction and
            // start 150, the end is 40.
            if (1 < BedNumber)
            {
                if (ScanDirection.Equals(0))
                {
                    EndTablePosition = (Convert.ToDouble(StartTablePosition) + (Convert.ToDouble(BedNumber) * DetectorWidth - (Convert.ToDouble(BedNumber) - 1) * OverlappingRange)).ToString();
                }
                else
                {
                    EndTablePosition = (Convert.ToDouble(StartTablePosition) - (Convert.ToDouble(BedNumber) * DetectorWidth - (Convert.ToDouble(BedNumber) - 1) * OverlappingRange)).ToString();
                }
            }
            else
            {
                // A single bed always extends upward by one DetectorWidth, whatever ScanDirection
                // is.
                EndTablePosition = (Convert.ToDouble(StartTablePosition) + DetectorWidth).ToString();
            }
        }

        /// <summary>
        /// 验证起始位置
        /// </summary>
        /// <param name="position"></param>
        private void ValidateStartPosition(string position)
        {
            // Clamps the start so the whole bed travel fits in the allowed range, then writes it
            // back through the setter. The sign rewrite here changes StartTablePosition, while the
            // parse below reads the position argument as it was passed in.
            if (position.Contains("-"))
            {
                StartTablePosition = "-" + StartTablePosition.Replace("-", " ").Trim();
            }
            var scanStartingPosition = Convert.ToDouble(position);

            // Bounds are recomputed here with the same values ScanOnExtenderChanged uses, rather
            // than read from ScanPositionMin and ScanPositionMax.
            var scanPositionMin = 0.0;
            var scanPositionMax = 200.0;
            if (IsScanOnExtenderEnable)
            {
                scanPositionMin = -(SPECTBedMoveOffset + DetectorWidth);
            }
            // moveLength is the total distance covered by all bed steps: each bed adds one
            // detector width, and each joint between beds takes away one overlap. Example: with
            // DetectorWidth 40, BedNumber 3 and OverlappingRange 5, moveLength = 3*40 - 2*5 = 110.
            var moveLength = Convert.ToDouble(BedNumber) * DetectorWidth - (Convert.ToDouble(BedNumber) - 1) * OverlappingRange;

            // Direction 0 travels upward, so the start may be at most max - moveLength. With the
            // extender off and moveLength 110, a start of 150 becomes min(150, 90) = 90. Max is
            // applied before Min, so if moveLength exceeds the range, the upper limit wins and the
            // start ends below the lower bound.
            if (ScanDirection == 0)
            {

                scanStartingPosition = Math.Max(scanStartingPosition, scanPositionMin);
                scanStartingPosition = Math.Min(scanStartingPosition, scanPositionMax - moveLength);
            }
            else
            {

                // Other directions travel downward, so the start must be at least min +
                // moveLength. With the extender off and moveLength 110, a start of 50 becomes 110.
                scanStartingPosition = Math.Max(scanStartingPosition, scanPositionMin + moveLength);
                scanStartingPosition = Math.Min(scanStartingPosition, scanPositionMax);
            }

            // Written back through the setter, so the clamped number is again cut to one decimal.
            StartTablePosition = scanStartingPosition.ToString();

        }
    }
}

/*
 * Backs the general stop conditions of a gated scan for a bound view: stop on time, stop when
 * counts reach a detector and energy window, and stop on accepted heart beats. SetParams loads
 * these from a NovelGatedScanParam and GetParams writes them back. Time text is validated against
 * its unit and sent as milliseconds. The unit and the text depend on each other: changing the unit
 * re-validates the current text, and invalid text becomes null, which GetParams then skips.
 * UpDateSource and UpdateDetectorDataSource replace the energy and detector choice lists from
 * outside.
 */
using NovelLogManagement;
using NovelSPECTAcqDefine;
using NovelSPECTAcqParamControl.MainParamCtrls.Command;
using NovelSPECTAcqParamControl.MainParamCtrls.Data;
using NovelSPECTAcqParamControl.MainParamCtrls.Utils.NovelRules;
using NovelSPECTAcqParamControl.MainParamCtrls.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using static NovelSPECTAcqDefine.NovelStaticScanStopCriteria;

namespace NovelSPECTAcqParamControl.MainParamCtrls.Models
{
    public class AcqStopConditionGeneralModel : BaseViewModel
    {
        private bool isTimeEnable = false;
        private bool isCountEnable = false;
        private bool isHeartEnable = false;
        private string detector;
        private string energcy;
        private int heartHit;
        private ObservableCollection<EnergySet> energySetSource;
        private ObservableCollection<NovelValue> detectorDataSource;
        public ObservableCollection<EnergySet> EnergySetDataSource
        {
            get
            {
                return energySetSource;
            }
            set
            {
                energySetSource = value;
                OnPropertyChanged("EnergySetDataSource");
                // Selects the first energy window whenever the list is replaced. A null or empty
                // list leaves no window selected.
                Energcy = energySetSource?.FirstOrDefault()?.strEnergySetName;
            }
        }

        public ObservableCollection<NovelValue> DetectorDataSource
        {
            get
            {
                return detectorDataSource;
            }
            set
            {
                detectorDataSource = value;
                OnPropertyChanged("DetectorDataSource");
            }
        }

        /// <summary>
        /// SetParams reuses this collection: it clears and refills it on each load, then hands it
        /// to EnergySetDataSource.
        /// </summary>
        private ObservableCollection<EnergySet> energySets = new ObservableCollection<EnergySet>();
        //时间
        private string stopTime = "1";
        //时间单位
        private string stopDateUnit = "1";
        //计数
        private int stopCount = 500;

        private int numberType;

        private ObservableCollection<NovelValue> detectorCache = new ObservableCollection<NovelValue>();
        /// <summary>
        /// Copies each shared DetectorInfos entry into a collection owned by this model, so later
        /// list swaps never alter the static list, though the entries are the same objects. The
        /// starting time "1" in unit "1" means one minute and is not validated until the unit or
        /// time is set.
        /// </summary>
        public AcqStopConditionGeneralModel()
        {
            NovelAcqData.DetectorInfos.ForEach(detectorInfo =>
            {
                detectorCache.Add(detectorInfo);
            });
            DetectorDataSource = detectorCache;
        }

        public bool IsTimeEnable
        {
            get
            {
                return isTimeEnable;
            }

            set
            {
                isTimeEnable = value;
                OnPropertyChanged("IsTimeEnable");
            }
        }
        public bool IsCountEnable
        {
            get
            {
                return isCountEnable;
            }

            set
            {
                isCountEnable = value;
                OnPropertyChanged("IsCountEnable");
            }
        }

        public bool IsHeartEnable
        {
            get
            {
                return isHeartEnable;
            }

            set
            {
                isHeartEnable = value;
                OnPropertyChanged("IsHeartEnable");
            }
        }

        // 显示用的时间
        public string StopTime
        {
            get
            {
                return stopTime;
            }
            set
            {
                double vl = 0;
                // Validates the text against the current unit, then keeps at most one digit after
                // the point. For example, "1.25" hours is 4500000 ms, inside the range, and is
                // stored as "1.2". Text out of range, or with a fraction in an integer unit,
                // becomes null and the view is told so.
                stopTime = GetNumValue(VerificationInput(StopDateUnit, value, out vl), 1);
                OnPropertyChanged("StopTime");
            }
        }

        // 当前选择的时间单位
        public string StopDateUnit
        {
            get
            {
                return stopDateUnit;
            }
            set
            {
                stopDateUnit = value;
                // Unit "3" is hours, the only unit that accepts a decimal value, so NumberType.Decimal
                // lets the view allow a fraction.
                if (value == "3")
                {
                    NumberType = (int)Utils.NumberType.Decimal;
                }
                else
                {
                    NumberType = (int)Utils.NumberType.Integer;
                }
                OnPropertyChanged("StopDateUnit");

                double vl = 0;
                // Re-checks the current text under the new unit and clears text that no longer
                // fits. For example, "2" is valid in minutes but becomes null after a switch to
                // milliseconds, because 2 ms is under the 500 ms minimum.
                StopTime = VerificationInput(StopDateUnit, stopTime, out vl);
            }
        }

        [NumberRule(0, 100000000, "")]
        public int StopCount
        {
            get
            {
                return stopCount;
            }
            set
            {
                // Drops out-of-range counts: the previous count stays and no change is raised. The
                // NumberRule attribute carries the same bounds.
                if (value > 100000000 || value < 0)
                {
                    return;
                }
                stopCount = value;
                OnPropertyChanged("StopCount");
            }
        }

        public string Detector
        {
            get
            {
                return detector;
            }
            set
            {
                detector = value;
                OnPropertyChanged("Detector");
            }
        }

        public string Energcy
        {
            get
            {
                return energcy;
            }
            set
            {
                energcy = value;
                OnPropertyChanged("Energcy");
            }
        }

        [NumberRule(1, 100000, "")]
        public int HeartHit
        {
            get
            {
                return heartHit;
            }

            set
            {
                // Accepted beats must be from 1 to 100000. Other values are ignored in the same
                // way as in StopCount.
                if (value > 100000 || value < 1)
                {
                    return;
                }
                heartHit = value;
                OnPropertyChanged("HeartHit");
            }
        }

        /// <summary>
        /// Within this class, only StopDateUnit's setter assigns this value, as Decimal for hours
        /// and Integer otherwise.
        /// </summary>
        public int NumberType
        {
            get
            {
                return numberType;
            }

            set
            {
                numberType = value;
                OnPropertyChanged("NumberType");
            }
        }

        /// <summary>
        /// 绑定LostFocus事件时, 获取数值属性的值传入work, 输出验证后的值
        /// </summary>
        private string GetNumValue(string value, int num = 1)
        {
            // Null or empty text comes back as null.
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            var srcStr = value;
            // Text ending in a point, such as "1." while it is being typed, is left whole.
            // Otherwise the cut keeps num digits after the last point: "12.345" with num 1 gives
            // len 2+1+1=4, so "12.3". len is clamped when fewer than num digits follow the point.
            if (srcStr.Contains(".") && !srcStr.EndsWith("."))
            {
                int len = srcStr.LastIndexOf(".") + 1 + num;
                if (len > srcStr.Length)
                {
                    len = srcStr.Length;
                }
                srcStr = value.Substring(0, len);
            }
            return srcStr;
        }

        /// <summary>
        /// Returns val unchanged when its millisecond value is inside the unit's range, otherwise
        /// null, and writes that result to stopTime as well. vl receives the millisecond value. It
        /// is 0 when an integer unit cannot parse val and 1.0 when val is null or empty. An unknown
        /// unit code returns null.
        /// </summary>
        public string VerificationInput(string stopDateUnit, string val, out double vl)
        {
            var tempValue = 1.0;
            string tempString = null;
            if (!string.IsNullOrEmpty(val))
            {
                switch (stopDateUnit)
                {
                    //秒
                    case "0":
                        // Integer units take whole numbers only: text with a fraction, or too
                        // large for an int, gives 0 and fails the range check. Only hours parse
                        // as a double. The ms value is worked out as a double, so it cannot wrap.
                        tempValue = int.TryParse(val, out int nSecond) ? nSecond * 1000.0 : 0;
                        // Seconds run from 1 to 86400. For example, "90" is 90000 ms and passes.
                        if (1000 <= tempValue && tempValue <= 86400000)
                        {
                            tempString = val;
                        }
                        else
                        {
                            tempString = null;
                        }
                        break;
                    //分
                    case "1":
                        tempValue = int.TryParse(val, out int nMinute) ? nMinute * 60.0 * 1000 : 0;
                        // Minutes run from 1 to 1440, since 1440 * 60000 = 86400000, one day.
                        if (60000 <= tempValue && tempValue <= 86400000)
                        {
                            tempString = val;
                        }
                        else
                        {
                            tempString = null;
                        }
                        break;
                    //毫秒
                    case "2":
                        tempValue = int.TryParse(val, out int nMillisecond) ? nMillisecond : 0;
                        // Milliseconds run from 500 to 86400000, and val is returned as typed.
                        if (500 <= tempValue && tempValue <= 86400000)
                        {
                            tempString = val;
                        }
                        else
                        {
                            tempString = null;
                        }
                        break;
                    //小时
                    case "3":
                        tempValue = Convert.ToDouble(val) * 60 * 60 * 1000;
                        // Hours run from 0.1 (360000 ms) to 24. A value such as "1.25" passes
                        // here, and StopTime's setter later cuts it to one decimal.
                        if (360000 <= tempValue && tempValue <= 86400000)
                        {
                            stopTime = tempString = val;
                        }
                        else
                        {
                            tempString = null;
                        }
                        break;
                }
            }
            vl = tempValue;
            return stopTime = tempString;
        }

        public bool GetParams(ref NovelScanLocationParam scanLocationParam, ref NovelDetectorImaging detectorImageParam, ref NovelGatedScanParam gatedScanParam)
        {
            if (gatedScanParam != null)
            {
                // Only gatedScanParam is written. When it is null, nothing changes and the method
                // still returns true.
                gatedScanParam.gatedStopCriteria.generalStopCriteria.bStopOnTime = IsTimeEnable;
                // When StopTime is null because its text failed validation, nTotalTime and
                // ndateUnit keep the values the passed object already held.
                if (!string.IsNullOrEmpty(StopDateUnit) && !string.IsNullOrEmpty(StopTime))
                {
                    // For example, unit "1" with time "2" gives 120000 ms.
                    gatedScanParam.gatedStopCriteria.generalStopCriteria.nTotalTime = TimeConvertToServer(StopDateUnit, StopTime);
                    gatedScanParam.gatedStopCriteria.generalStopCriteria.ndateUnit = Convert.ToInt32(StopDateUnit);
                }
                if (EnergySetDataSource != null)
                {
                    if (!string.IsNullOrEmpty(Energcy))
                    {
                        // Energcy is written only if it names an entry of the current list.
                        // Otherwise strReachOnEnergySet keeps its earlier value.
                        var name = EnergySetDataSource.Where(e => e.strEnergySetName == Energcy)?.FirstOrDefault()?.strEnergySetName;
                        if (!string.IsNullOrEmpty(name))
                        {
                            gatedScanParam.gatedStopCriteria.generalStopCriteria.strReachOnEnergySet = Energcy;
                        }
                    }
                }

                gatedScanParam.gatedStopCriteria.generalStopCriteria.bStopByCounts = IsCountEnable;
                // The count limit is written whether or not IsCountEnable is set, so it survives a
                // round trip through SetParams.
                gatedScanParam.gatedStopCriteria.generalStopCriteria.nTotalKCounts = StopCount;

                // Detector holds a DetectorInfos code string, which is cast to the enum. An empty
                // Detector, which UpdateDetectorDataSource leaves when nothing matches, keeps the
                // earlier enum value.
                if (!string.IsNullOrEmpty(Detector))
                {
                    gatedScanParam.gatedStopCriteria.generalStopCriteria.eReachOnDetector = (CountsReachOnDetectorType)Convert.ToInt32(Detector);
                }

                gatedScanParam.gatedStopCriteria.bStopByAcceptedBeats = IsHeartEnable;
                // The beat limit is likewise written regardless of IsHeartEnable.
                gatedScanParam.gatedStopCriteria.nTotalAcceptedBeats = HeartHit;
            }
            return true;
        }

        public bool SetParams(NovelDetectorImaging detectorImageParam, NovelGatedScanParam gatedScanParam)
        {
            if (gatedScanParam != null)
            {
                IsTimeEnable = gatedScanParam.gatedStopCriteria.generalStopCriteria.bStopOnTime;
                // The loaded unit is set first, so the loaded time is checked against its own
                // unit. Hours keep their fraction, so 5400000 ms in hours shows as 1.5.
                StopDateUnit = gatedScanParam.gatedStopCriteria.generalStopCriteria.ndateUnit.ToString();
                // TimeConvertToView returns a double, so ToString gives, for example, "2" for
                // 120000 ms in minutes. StopTime's setter then validates it under the unit set
                // just before.
                StopTime = (TimeConvertToView(gatedScanParam.gatedStopCriteria.generalStopCriteria.ndateUnit.ToString(),
                    gatedScanParam.gatedStopCriteria.generalStopCriteria.nTotalTime.ToString())).ToString();

                if (detectorImageParam != null)
                {
                    // The energy list is rebuilt only when the imaging parameters name an energy
                    // session. Otherwise the previous list stays.
                    if (!string.IsNullOrEmpty(detectorImageParam.strEnergySession))
                    {
                        EnergySession vecEnergySets = NovelSPECTAcqConfig.Instance.GetEnergySession(detectorImageParam.strEnergySession);
                        // Clearing first drops the windows of any earlier session before the new
                        // ones are added.
                        energySets.Clear();
                        foreach (var item in vecEnergySets.vecEnergySets)
                        {
                            energySets.Add(item);
                        }
                        // The setter selects the first window here, and Energcy is then
                        // overwritten below with the stored name.
                        EnergySetDataSource = energySets;
                    }
                }

                IsCountEnable = gatedScanParam.gatedStopCriteria.generalStopCriteria.bStopByCounts;
                // Stored counts or beats outside the setters' ranges are ignored, and the model
                // keeps its previous values.
                StopCount = gatedScanParam.gatedStopCriteria.generalStopCriteria.nTotalKCounts;
                // Converted to its integer code string so it matches the Value strings in
                // DetectorInfos.
                Detector = Convert.ToInt32(gatedScanParam.gatedStopCriteria.generalStopCriteria.eReachOnDetector).ToString();
                // Set after EnergySetDataSource so the stored name replaces the first-window
                // default. It is taken as stored, even if the list lacks it.
                Energcy = gatedScanParam.gatedStopCriteria.generalStopCriteria.strReachOnEnergySet;
                IsHeartEnable = gatedScanParam.gatedStopCriteria.bStopByAcceptedBeats;
                HeartHit = gatedScanParam.gatedStopCriteria.nTotalAcceptedBeats;
            }
            return true;
        }

        /// <summary>
        /// Replaces the energy windows and selects the first. An empty collection selects none.
        /// </summary>
        public void UpDateSource(ObservableCollection<EnergySet> energySets)
        {
            EnergySetDataSource = energySets;
            Energcy = energySets?.FirstOrDefault()?.strEnergySetName;
        }

        /// <summary>
        /// Values 0 and 1 limit the list to that single detector, and a negative value (no
        /// detector on) clears it. Any other value gives the full list. Detector is then cleared
        /// unless detectorValue matches a listed entry.
        /// </summary>
        public void UpdateDetectorDataSource(int detectorValue)
        {
            var newDetectorSource = new ObservableCollection<NovelValue>();
            newDetectorSource.Clear();
            if (detectorValue < 0)
            {
                DetectorDataSource = null;
            }
            else if (detectorValue >= 0 && detectorValue < 2)
            {
                var detectors = NovelAcqData.DetectorInfos.Where(dataSource => dataSource.Value == detectorValue.ToString());
                foreach (var item in detectors)
                {
                    newDetectorSource.Add(item);
                }
                DetectorDataSource = newDetectorSource;
            }
            else
            {
                foreach (var item in NovelAcqData.DetectorInfos)
                {
                    newDetectorSource.Add(item);
                }
                DetectorDataSource = newDetectorSource;
            }


            NovelValue detectorData = null;
            if (DetectorDataSource != null)
            {
                // Example: 3 keeps the full list and matches the either-detector entry, so
                // Detector becomes "3". 5 also keeps the full list but matches nothing, so
                // Detector becomes empty. -1 clears the list and skips the lookup.
                detectorData = DetectorDataSource.Where(d => d.Value == detectorValue.ToString()).FirstOrDefault();
            }
            if (detectorData != null)
            {
                Detector = detectorValue.ToString();
            }
            else
            {
                Detector = "";
            }
        }

        /// <summary>
        /// Converts stored milliseconds to the given unit. Whole units use integer division, so
        /// 90000 ms in minutes gives 1; hours keep the fraction, so 5400000 ms gives 1.5.
        /// </summary>
        private double TimeConvertToView(string dateUnit, string timeValue)
        {
            // An unknown unit or empty text gives 0.
            double tempValue = 0;
            if (!string.IsNullOrEmpty(timeValue))
            {
                switch (dateUnit)
                {
                    //秒
                    case "0":
                        tempValue = (Convert.ToInt32(timeValue)) / 1000;
                        break;
                    //分
                    case "1":
                        tempValue = (Convert.ToInt32(timeValue)) / 60000;
                        break;
                    //毫秒
                    case "2":
                        tempValue = (Convert.ToInt32(timeValue));
                        break;
                    //小时
                    case "3":
                        tempValue = (Convert.ToInt32(timeValue)) / 3600000.0;
                        break;
                }
            }
            return tempValue;
        }

        /// <summary>
        /// Converts a view value to milliseconds. Only hours accept a fraction, so 1.5 h gives
        /// 5400000, rounded to the nearest ms so that 16.9 h is not cut to 60839999. Integer units
        /// throw on decimal text, which VerificationInput never lets into StopTime.
        /// </summary>
        private int TimeConvertToServer(string dateUnit, string timeValue)
        {
            // An unknown unit or empty text gives 0 ms.
            int tempValue = 0;
            if (!string.IsNullOrEmpty(timeValue))
            {
                switch (dateUnit)
                {
                    //秒
                    case "0":
                        // StopTime's validation caps seconds at 86400 and minutes at 1440, so
                        // these products stay at or under 86400000 and fit in an int.
                        tempValue = (Convert.ToInt32(timeValue)) * 1000;
                        break;
                    //分
                    case "1":
                        tempValue = (Convert.ToInt32(timeValue)) * 60000;
                        break;
                    //毫秒
                    case "2":
                        tempValue = (Convert.ToInt32(timeValue));
                        break;
                    //小时
                    case "3":
                        tempValue = (int)Math.Round(Convert.ToDouble(timeValue) * 3600000);
                        break;
                }
            }
            return tempValue;
        }
    }
}

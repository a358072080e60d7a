/*
 * Holds the detector page's bound state (the two detector switches with their view names, the
 * matrix text and the energy preset) and moves it to and from a NovelDetectorImaging record.
 * SetParams fills the properties from a record. GetParams writes them back into a record passed by
 * ref, so the caller keeps the record. The two switch setters share one rule: a switch can be
 * turned off only while the other is on. Once either is on, the page cannot reach a state with no
 * detector selected.
 */
using NovelSPECTAcqDefine;
using NovelSPECTAcqParamControl.MainParamCtrls.Utils;
using NovelSPECTAcqParamControl.MainParamCtrls.Utils.NovelRules;
using NovelSPECTAcqParamControl.MainParamCtrls.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace NovelSPECTAcqParamControl.MainParamCtrls.Models
{
    public class AcqDetectorSetModel : BaseViewModel
    {
        #region 数据绑定
        private Visibility detectorVisibility;
        private bool detector1;
        private bool detector2;
        private string novelMatrix;
        private string energyPreset;
        private string detView1;
        private string detView2;

        /// <summary>
        /// Change notification uses the name DetectorVisiblity, spelled as here, so bindings must
        /// use that spelling.
        /// </summary>
        public Visibility DetectorVisiblity
        {
            get { return detectorVisibility; }
            set { detectorVisibility = value; OnPropertyChanged("DetectorVisiblity"); }
        }
        public bool Detector1
        {
            get { return detector1; }
            // True is always accepted, but false is accepted only while Detector2 is on. Example:
            // with both on, turning Detector1 off succeeds. Turning Detector2 off after that is
            // ignored, and no notification is raised, so the view still shows it on.
            set
            {
                if (Detector2 || value)
                {
                    detector1 = value;
                    OnPropertyChanged("Detector1");
                }
            }
        }
        public bool Detector2
        {
            get { return detector2; }
            // Mirrors Detector1: false is ignored unless Detector1 is on.
            set
            {
                if (Detector1 || value)
                {
                    detector2 = value;
                    OnPropertyChanged("Detector2");
                }
            }
        }

        public string DetView1
        {
            get { return detView1; }
            set { detView1 = value; OnPropertyChanged("DetView1"); }
        }

        public string DetView2
        {
            get { return detView2; }
            set { detView2 = value; OnPropertyChanged("DetView2"); }
        }

        public string NovelMatrix
        {
            get { return novelMatrix; }
            set
            {
                novelMatrix = value;
                OnPropertyChanged("NovelMatrix");
            }
        }

        public string EnergyPreset
        {
            get { return energyPreset; }
            set
            {
                energyPreset = value;
                OnPropertyChanged("EnergyPreset");
            }
        }
        #endregion
        //能峰
        public ObservableCollection<NovelSPECTAcqConfigItem> EnergySessionsSource { get; set; }

        /// <summary>
        /// 获取页面参数
        /// </summary>
        /// <param name="detectorImaging"></param>
        /// <returns></returns>
        public bool GetParams(ref NovelSPECTAcqDefine.NovelDetectorImaging detectorImaging)
        {
            NovelSPECTAcqDefine.NovelDetectorImaging.NovelSingleDetectorInfo detectorInfo;
            if (NovelMatrix != null)
            {
                // The matrix text is read as width, 'x', height, so "256x128" gives nMatrixX 256
                // and nMatrixY 128. Text without an 'x' leaves both values as they were.
                string[] temp = NovelMatrix.Split('x');
                // The list is emptied here so the entries added below replace the record's old
                // ones rather than extend them.
                detectorImaging.vecSingleDetectorInfo.Clear();
                if (NovelMatrix != null && temp.Count() > 1)//"512x512"
                {
                    detectorImaging.nMatrixX = Convert.ToInt32(temp[0]);
                    detectorImaging.nMatrixY = Convert.ToInt32(temp[1]);
                }
            }
            // Counts one for each switch that is on, matching the entries added below.
            detectorImaging.nDetectorNumber = 0;
            if (Detector1)
            {
                detectorImaging.nDetectorNumber++;
                detectorInfo = new NovelSPECTAcqDefine.NovelDetectorImaging.NovelSingleDetectorInfo();
                // Detector1 is stored as the UP detector and Detector2 as the DOWN one, and
                // SetParams maps them back the same way.
                detectorInfo.eDetectorIndex = NovelSPECTAcqDefine.NovelDetectorImaging.NovelDetectorIndex.NOVEL_DETECTOR_INDEX_UP;
                detectorInfo.bDetectorUsed = Detector1;
                detectorInfo.strDetViewID = DetView1;
                detectorImaging.vecSingleDetectorInfo.Add(detectorInfo);
            }
            if (Detector2)
            {
                detectorImaging.nDetectorNumber++;
                detectorInfo = new NovelSPECTAcqDefine.NovelDetectorImaging.NovelSingleDetectorInfo();
                detectorInfo.eDetectorIndex = NovelSPECTAcqDefine.NovelDetectorImaging.NovelDetectorIndex.NOVEL_DETECTOR_INDEX_DOWN;
                detectorInfo.bDetectorUsed = Detector2;
                detectorInfo.strDetViewID = DetView2;
                detectorImaging.vecSingleDetectorInfo.Add(detectorInfo);
            }
            detectorImaging.strEnergySession = EnergyPreset;
            return true;
        }
        //设置显示
        public bool SetParams(NovelSPECTAcqDefine.NovelDetectorImaging detectorImaging)
        {
            NovelMatrix = detectorImaging.nMatrixX.ToString() + "x" + detectorImaging.nMatrixY.ToString();
            // With no detector entries in the record, the switches keep their previous values, but
            // the matrix and energy preset are still set.
            if (detectorImaging.vecSingleDetectorInfo != null && detectorImaging.vecSingleDetectorInfo.Count > 0)
            {
                // The record alone says which detectors are on. Both are cleared first, so the
                // at-least-one rule keeps no detector that the record leaves off or leaves out.
                detector1 = detector2 = false;
                foreach (var thisDetInfo in detectorImaging.vecSingleDetectorInfo)
                {
                    if (thisDetInfo.eDetectorIndex == NovelSPECTAcqDefine.NovelDetectorImaging.NovelDetectorIndex.NOVEL_DETECTOR_INDEX_UP)
                    {
                        // This goes through the property, so the at-least-one rule applies. An UP
                        // entry marked unused stays off because Detector2 was cleared, and a later
                        // DOWN entry marked used turns Detector2 on. A record with both entries
                        // unused leaves both off.
                        Detector1 = thisDetInfo.bDetectorUsed;
                        DetView1 = thisDetInfo.strDetViewID;
                    }
                    else if (thisDetInfo.eDetectorIndex == NovelSPECTAcqDefine.NovelDetectorImaging.NovelDetectorIndex.NOVEL_DETECTOR_INDEX_DOWN)
                    {
                        Detector2 = thisDetInfo.bDetectorUsed;
                        DetView2 = thisDetInfo.strDetViewID;
                    }
                }
                // These calls are needed because the fields were cleared directly and a setter may
                // have ignored its value; they tell the view the actual current state.
                OnPropertyChanged("Detector1");
                OnPropertyChanged("Detector2");
            }
            EnergyPreset = detectorImaging.strEnergySession;
            return true;
        }

        /// <summary>
        /// Both detectors offer the same two view names, ANT and POST, and only Name is set on
        /// these entries.
        /// </summary>
        public List<NovelValue> Detector1NameList { get; set; } = new List<NovelValue>() { new NovelValue() { Name = "ANT" }, new NovelValue() { Name = "POST" } };

        public List<NovelValue> Detector2NameList { get; set; } = new List<NovelValue>() { new NovelValue() { Name = "ANT" }, new NovelValue() { Name = "POST" } };

        /// <summary>
        /// Starts empty; this class adds no matrix choices itself.
        /// </summary>
        public List<NovelValue> MatrixSource { get; set; } = new List<NovelValue>();
    }
}

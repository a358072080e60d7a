/*
 * Bindable model of the gated acquisition settings: frames per cardiac cycle, the frame timing
 * kept as the name of a NovelGatedFrameTiming member, and the beat acceptance window, with
 * ScanNumber lists as the choices offered. Each setter stores its value and raises a change
 * notification, so a page bound to this model refreshes. GetParams and SetParams copy between
 * these properties and a NovelGatedParam, turning the timing from name to enum and back.
 */
using System;
using System.Collections.Generic;
using NovelSPECTAcqDefine;
using NovelSPECTAcqParamControl.MainParamCtrls.ViewModels;

namespace NovelSPECTAcqParamControl.GatingParamCtrls.ViewModel
{
    /// <summary>
    /// One choice of a gating list: Id and Code identify it, Desc is shown.
    /// </summary>
    public class ScanNumber
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Desc { get; set; }
    }

    /// <summary>
    /// Frames per cardiac cycle, frame timing and beat acceptance window, shared by the gating page
    /// and the main panel's gating info.
    /// </summary>
    public class NovelGatingViewModule : BaseViewModel
    {
        #region 数据绑定
        private List<ScanNumber> scanNumbers = new List<ScanNumber>();
        private List<ScanNumber> edatescanNumbers = new List<ScanNumber>();
        private int frameCount = 8;
        /// <summary>
        /// The timing is stored as the member's name so that GetParams can parse it back. The
        /// defaults are 8 frames and a 20 % window.
        /// </summary>
        private string frameTiming = NovelGatedFrameTiming.GTFT_1_3_2_3.ToString();
        private int beatAcceptWindow = 20;

        /// <summary>
        /// 每周期帧数，Id 为帧数
        /// </summary>
        public List<ScanNumber> ScanNumbers
        {
            get { return scanNumbers; }
            set
            {
                scanNumbers = value;
                OnPropertyChanged("ScanNumbers");
            }
        }

        /// <summary>
        /// 帧时间，Code 为 NovelGatedFrameTiming 的名称
        /// </summary>
        public List<ScanNumber> EdatescanNumbers
        {
            get { return edatescanNumbers; }
            set
            {
                edatescanNumbers = value;
                OnPropertyChanged("EdatescanNumbers");
            }
        }

        public int FrameCount
        {
            get { return frameCount; }
            set
            {
                frameCount = value;
                OnPropertyChanged("FrameCount");
            }
        }

        public string FrameTiming
        {
            get { return frameTiming; }
            set
            {
                frameTiming = value;
                OnPropertyChanged("FrameTiming");
            }
        }

        /// <summary>
        /// 心跳接受窗(%)
        /// </summary>
        public int BeatAcceptWindow
        {
            get { return beatAcceptWindow; }
            set
            {
                beatAcceptWindow = value;
                OnPropertyChanged("BeatAcceptWindow");
            }
        }
        #endregion

        #region 读取与设置界面
        public bool GetParams(ref NovelGatedParam gatedParam)
        {
            gatedParam.nFramesPerCycle = FrameCount;
            // FrameTiming must hold a member name such as "GTFT_1_3_2_3". Any other string makes
            // Enum.Parse throw, and null does too. gatedParam is then left half written: the frame
            // count is already set, but the window is not.
            gatedParam.eFrameTiming = (NovelGatedFrameTiming)Enum.Parse(typeof(NovelGatedFrameTiming), FrameTiming);
            gatedParam.nBeatAcceptWindow = BeatAcceptWindow;
            // Always true; the parse above is the only way this fails.
            return true;
        }

        public bool SetParams(NovelGatedParam gatedParam)
        {
            FrameCount = gatedParam.nFramesPerCycle;
            // Values are copied with no range checks, and each assignment raises its own
            // notification.
            FrameTiming = gatedParam.eFrameTiming.ToString();
            BeatAcceptWindow = gatedParam.nBeatAcceptWindow;
            return true;
        }
        #endregion
    }
}

/*
 * Holds the image page's matrix text, zoom and X/Y shift, and moves them to and from a
 * NovelDetectorImaging record. The shift setters reject any value above a limit read from the
 * matrix text, so the matrix must be set before the shifts, and SetParams follows that order.
 * GetParams parses the matrix back into two integers, so NovelMatrix must hold text of the form
 * width 'x' height when it is called.
 */
namespace NovelSPECTAcqParamControl.MainParamCtrls.Models
{
    using NovelSPECTAcqDefine;
    using NovelSPECTAcqParamControl.MainParamCtrls.Utils.NovelRules;
    using NovelSPECTAcqParamControl.MainParamCtrls.ViewModels;
    using System.Collections.Generic;

    public class AcqImageSetModel : BaseViewModel
    {
        #region 数据绑定
        public AcqImageSetModel()
        {
            // Nine zoom choices from 1 to 5, each with identical Name and Value text.
            ImageZoomSource = new List<NovelValue>() { new NovelValue { Name = "1", Value = "1" }, new NovelValue { Name = "1.25", Value = "1.25" }, new NovelValue { Name = "1.5", Value = "1.5" }, new NovelValue { Name = "1.75", Value = "1.75" }, new NovelValue { Name = "2", Value = "2" }, new NovelValue { Name = "2.5", Value = "2.5" }, new NovelValue { Name = "3", Value = "3" }, new NovelValue { Name = "4", Value = "4" }, new NovelValue { Name = "5", Value = "5" } };
        }

        private string novelMatrix;
        private float imageZoom;
        private int imageShiftX;
        private int imageShiftY;
        public string NovelMatrix
        {
            get
            {
                return novelMatrix;
            }
            set
            {
                novelMatrix = value;
                OnPropertyChanged("NovelMatrix");
            }
        }
        public List<NovelValue> ImageZoomSource { get; set; }

        public float ImageZoom
        {
            get
            {
                return imageZoom;
            }
            set
            {
                imageZoom = value;
                OnPropertyChanged("ImageZoom");
            }
        }

        public int ImageShiftX
        {
            get
            {
                return imageShiftX;
            }
            set
            {
                // Values above the matrix width are dropped without notification; values at or
                // below it, including negatives, are accepted. Example: with "256x128", 300 is
                // ignored and 200 is stored.
                if (value > ImageShiftX_Max())
                    return;
                imageShiftX = value;
                OnPropertyChanged("ImageShiftX");
            }
        }
        public int ImageShiftY
        {
            get
            {
                return imageShiftY;
            }
            set
            {
                // The limit here is the matrix height, the second part of the text: with
                // "256x128", 200 is ignored and 100 is stored.
                if (value > ImageShiftY_Max())
                    return;
                imageShiftY = value;
                OnPropertyChanged("ImageShiftY");
            }
        }
        public List<NovelValue> MatrixSource { get; set; } = new List<NovelValue>();
        #endregion

        #region 读取与设置界面
        /// <summary>
        /// 设置界面参数
        /// </summary>
        /// <param name="detectorImaging"></param>
        public void SetParams(NovelDetectorImaging detectorImaging)
        {
            NovelMatrix = detectorImaging.nMatrixX.ToString() + "x" + detectorImaging.nMatrixY.ToString();
            // This runs after NovelMatrix is set, so the shift limit comes from the new matrix;
            // checked against the old one, a valid shift could be rejected.
            ImageShiftX = detectorImaging.dPanX;
            ImageShiftY = detectorImaging.dPanY;
            ImageZoom = detectorImaging.dZoom;
        }

        /// <summary>
        /// 获取参数
        /// </summary>
        /// <param name="detectorImaging"></param>
        public void GetParams(ref NovelDetectorImaging detectorImaging)
        {
            // Expects the width 'x' height form that SetParams writes; "512x512" gives 512 and
            // 512.
            string[] temp = NovelMatrix.Split('x');
            detectorImaging.nMatrixX = int.Parse(temp[0]);
            detectorImaging.nMatrixY = int.Parse(temp[1]);
            detectorImaging.dPanX = ImageShiftX;
            detectorImaging.dPanY = ImageShiftY;
            detectorImaging.dZoom = ImageZoom;
        }

        /// <summary>
        /// 获取x轴移动最大值
        /// </summary>
        public float ImageShiftX_Max()
        {
            string[] temp = NovelMatrix.Split('x');
            // Text without an 'x' gives a limit of 0, so only shifts of 0 or below pass the
            // setter.
            return temp.Length >= 2 ? float.Parse(temp[0]) : 0;
        }
        /// <summary>
        /// 获取y轴移动最大值
        /// </summary>
        public float ImageShiftY_Max()
        {
            string[] temp = NovelMatrix.Split('x');
            return temp.Length >= 2 ? float.Parse(temp[1]) : 0;
        }
        #endregion

    }
}

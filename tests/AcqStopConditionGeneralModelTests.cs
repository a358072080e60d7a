/*
 * Checks the stop-rule model of the acquisition panel. It covers the range checks on stop time,
 * counts and beats, the detector and energy-window lists the model offers, and the trip of its
 * choices through a NovelGatedScanParam. Most tests set properties on a fresh model, fill the
 * record with GetParams and read it into a second model with SetParams, so they pass only when
 * both methods agree on time units, detector values and the chosen window. Window lists come from
 * NovelSPECTAcqConfig through Windows, so the expected names and counts rest on that config's
 * Tl201 and Tc99m sessions.
 */
using System.Collections.ObjectModel;
using System.Linq;
using NovelSPECTAcqDefine;
using NovelSPECTAcqParamControl.MainParamCtrls.Models;
using NovelSPECTAcqParamControl.MainParamCtrls.Utils;
using Xunit;

namespace NovelSPECTGatingActivity.Tests
{
    public class AcqStopConditionGeneralModelTests
    {
        /// <summary>
        /// Each call builds a fresh collection from the named session of the shared config, so a
        /// model can be handed a list that is not the one another model holds.
        /// </summary>
        private static ObservableCollection<EnergySet> Windows(string strSession)
        {
            return new ObservableCollection<EnergySet>(NovelSPECTAcqConfig.Instance.GetEnergySession(strSession).vecEnergySets);
        }

        /// <summary>
        /// Each pair probes one edge of one unit. The first value sits on the edge and is kept; the
        /// second lies just past it and is refused. Unit "0" is seconds, as the 90 to 90000
        /// millisecond case further down shows.
        /// </summary>
        [Theory]
        [InlineData("2", "500", true)]
        [InlineData("2", "499", false)]
        [InlineData("0", "1", true)]
        [InlineData("0", "0", false)]
        [InlineData("1", "1440", true)]
        [InlineData("1", "1441", false)]
        [InlineData("3", "0.1", true)]
        [InlineData("3", "0.09", false)]
        [InlineData("3", "24", true)]
        public void StopTimeIsKeptOnlyWithinHalfASecondToADayInItsUnit(string strUnit, string strTime, bool bKept)
        {
            AcqStopConditionGeneralModel model = new AcqStopConditionGeneralModel();
            model.StopDateUnit = strUnit;

            // The unit is set first, so the time is judged against that unit's range at the moment
            // it is assigned.
            model.StopTime = strTime;

            // On a fresh model a refused time leaves StopTime null, not the text and not a clamped
            // value.
            Assert.Equal(bKept ? strTime : null, model.StopTime);
            // The input kind follows the unit alone: Decimal for "3" and Integer for every other
            // unit here. This is why only the unit "3" cases carry fractions. The cast is needed
            // because NumberType is exposed as an int.
            Assert.Equal((int)(strUnit == "3" ? NumberType.Decimal : NumberType.Integer), model.NumberType);
        }

        [Fact]
        public void ChangingTheUnitDropsATimeThatTheNewUnitRejects()
        {
            AcqStopConditionGeneralModel model = new AcqStopConditionGeneralModel();
            model.StopDateUnit = "1";
            model.StopTime = "30";

            // 30 lies inside unit "1" (the cases above keep 1 to 1440) but below the 500 that unit
            // "2" needs. Switching the unit must therefore re-check the kept time and drop it.
            model.StopDateUnit = "2";

            Assert.Null(model.StopTime);
        }

        [Fact]
        public void ATimeWithAFractionIsDroppedWhenTheUnitTurnsWhole()
        {
            AcqStopConditionGeneralModel model = new AcqStopConditionGeneralModel();
            model.IsTimeEnable = true;
            model.StopDateUnit = "3";
            model.StopTime = "1.5";

            // 1.5 is within unit "1"'s numeric range, so it is dropped for its fraction alone, not
            // for its size.
            model.StopDateUnit = "1";
            NovelGatedScanParam scanParam = new NovelGatedScanParam();
            // The check comes after GetParams with the time rule on, so writing params with no
            // time does not bring 1.5 back.
            model.GetParams(ref scanParam.locationScanParam, ref scanParam.detectorImageParam, ref scanParam);

            Assert.Null(model.StopTime);
        }

        /// <summary>
        /// 3600 seconds must come back as unit "0" and 3600, not rewritten in a larger unit. 16.9
        /// has no exact binary floating form, so a trip that prints a rounded tail fails.
        /// </summary>
        [Theory]
        [InlineData("0", "3600")]
        [InlineData("3", "1.5")]
        [InlineData("3", "16.9")]
        public void StopTimeComesBackInItsOwnUnit(string strUnit, string strTime)
        {
            AcqStopConditionGeneralModel model = new AcqStopConditionGeneralModel();
            model.StopDateUnit = strUnit;
            model.StopTime = strTime;
            NovelGatedScanParam scanParam = new NovelGatedScanParam();

            // The first two ref arguments are fields of the third, so every write lands in the one
            // scanParam.
            model.GetParams(ref scanParam.locationScanParam, ref scanParam.detectorImageParam, ref scanParam);
            AcqStopConditionGeneralModel loaded = new AcqStopConditionGeneralModel();
            // The fresh model sees only the detector imaging and the record, so unit and text must
            // be recoverable from what GetParams wrote there.
            loaded.SetParams(scanParam.detectorImageParam, scanParam);

            Assert.Equal(strUnit, loaded.StopDateUnit);
            Assert.Equal(strTime, loaded.StopTime);
        }

        [Fact]
        public void CountsAndBeatsOutsideTheirRangesAreIgnored()
        {
            AcqStopConditionGeneralModel model = new AcqStopConditionGeneralModel();
            model.StopCount = 800;
            model.HeartHit = 300;

            // Out-of-range values are ignored rather than clamped or cleared: -1 counts and 0
            // beats leave the earlier 800 and 300 in place.
            model.StopCount = -1;
            model.HeartHit = 0;

            Assert.Equal(800, model.StopCount);
            Assert.Equal(300, model.HeartHit);
        }

        [Fact]
        public void StopRulesComeBackFromTheGatedScanParams()
        {
            AcqStopConditionGeneralModel model = new AcqStopConditionGeneralModel();
            model.IsTimeEnable = true;
            model.StopDateUnit = "0";
            model.StopTime = "90";
            model.IsCountEnable = true;
            model.StopCount = 2000;
            // Argument 1 narrows the detector list to "1", which GetParams writes as Detector2,
            // the enum member of value 1.
            model.UpdateDetectorDataSource(1);
            model.UpDateSource(Windows("Tl201"));
            model.Energcy = "Tl201 167keV";
            model.IsHeartEnable = true;
            model.HeartHit = 400;
            NovelGatedScanParam scanParam = new NovelGatedScanParam();
            // The session name on the detector record lets the loaded model rebuild its window
            // list from the config. The count of 2 asserted below is the size of the Tl201 session
            // there.
            scanParam.detectorImageParam.strEnergySession = "Tl201";

            model.GetParams(ref scanParam.locationScanParam, ref scanParam.detectorImageParam, ref scanParam);
            AcqStopConditionGeneralModel loaded = new AcqStopConditionGeneralModel();
            loaded.SetParams(scanParam.detectorImageParam, scanParam);

            NovelStaticScanStopCriteria general = scanParam.gatedStopCriteria.generalStopCriteria;
            // 90 in unit "0" is stored as 90 × 1000 = 90000 milliseconds.
            Assert.Equal(90000, general.nTotalTime);
            Assert.Equal(NovelStaticScanStopCriteria.CountsReachOnDetectorType.Detector2, general.eReachOnDetector);
            Assert.True(loaded.IsTimeEnable && loaded.IsCountEnable && loaded.IsHeartEnable);
            Assert.Equal("0", loaded.StopDateUnit);
            Assert.Equal("90", loaded.StopTime);
            Assert.Equal(2000, loaded.StopCount);
            Assert.Equal("1", loaded.Detector);
            Assert.Equal("Tl201 167keV", loaded.Energcy);
            Assert.Equal(2, loaded.EnergySetDataSource.Count);
            Assert.Equal(400, loaded.HeartHit);

            // Blanking the stored window and writing again shows that GetParams takes the window
            // from the loaded model's selection, not from the record it writes into.
            scanParam.gatedStopCriteria.generalStopCriteria.strReachOnEnergySet = "";
            loaded.GetParams(ref scanParam.locationScanParam, ref scanParam.detectorImageParam, ref scanParam);
            Assert.Equal("Tl201 167keV", scanParam.gatedStopCriteria.generalStopCriteria.strReachOnEnergySet);
        }

        [Fact]
        public void TheWindowChosenInTheCurrentListIsWrittenOnParamsNeverLoaded()
        {
            AcqStopConditionGeneralModel model = new AcqStopConditionGeneralModel();
            // The list is assigned directly and SetParams is never called, yet the chosen window
            // is still written because it is found in the current list.
            model.EnergySetDataSource = Windows("Tl201");
            model.Energcy = "Tl201 167keV";
            NovelGatedScanParam scanParam = new NovelGatedScanParam();
            scanParam.detectorImageParam.strEnergySession = "Tl201";

            model.GetParams(ref scanParam.locationScanParam, ref scanParam.detectorImageParam, ref scanParam);

            Assert.Equal("Tl201 167keV", scanParam.gatedStopCriteria.generalStopCriteria.strReachOnEnergySet);
        }

        [Fact]
        public void AWindowOfAnotherListIsNotWritten()
        {
            AcqStopConditionGeneralModel model = new AcqStopConditionGeneralModel();
            // Tl201 70keV is not in the Tc99m list, so GetParams leaves the earlier
            // strReachOnEnergySet untouched rather than writing the stray name or blanking it.
            model.EnergySetDataSource = Windows("Tc99m");
            model.Energcy = "Tl201 70keV";
            NovelGatedScanParam scanParam = new NovelGatedScanParam();
            scanParam.gatedStopCriteria.generalStopCriteria.strReachOnEnergySet = "earlier";

            model.GetParams(ref scanParam.locationScanParam, ref scanParam.detectorImageParam, ref scanParam);

            Assert.Equal("earlier", scanParam.gatedStopCriteria.generalStopCriteria.strReachOnEnergySet);
        }

        [Fact]
        public void AnEmptyOrMissingWindowListSelectsNoWindow()
        {
            AcqStopConditionGeneralModel model = new AcqStopConditionGeneralModel();
            model.UpDateSource(Windows("Tl201"));

            // An empty list and a null one both leave no selection, even right after a filled list
            // was given.
            model.EnergySetDataSource = new ObservableCollection<EnergySet>();
            Assert.Null(model.Energcy);
            model.UpDateSource(Windows("Tl201"));
            model.UpDateSource(null);
            Assert.Null(model.Energcy);
        }

        /// <summary>
        /// Arguments 0 and 1 each narrow the list to their own value and select it. 2 offers four
        /// values in the order 0, 1, 3, 2 and selects "2". -1 leaves no list and an empty Detector.
        /// </summary>
        [Theory]
        [InlineData(0, new[] { "0" }, "0")]
        [InlineData(1, new[] { "1" }, "1")]
        [InlineData(2, new[] { "0", "1", "3", "2" }, "2")]
        [InlineData(-1, null, "")]
        public void DetectorListNarrowsToOneDetectorOnlyForASingleDetector(int nDetector, string[] expectedValues, string strDetector)
        {
            AcqStopConditionGeneralModel model = new AcqStopConditionGeneralModel();

            model.UpdateDetectorDataSource(nDetector);

            // The null-conditional lets the -1 case compare a null list with the null expected
            // array.
            Assert.Equal(expectedValues, model.DetectorDataSource?.Select(d => d.Value).ToArray());
            Assert.Equal(strDetector, model.Detector);
        }
    }
}

/*
 * xUnit tests that pin down three behaviours: matrix size, zoom and pan handling in the image-set
 * model, and how those values round-trip through a NovelDetectorImaging struct; collimator ID
 * lookup in the energy-and-correction model; and range checking in NumberRule. Each test builds
 * its own model, so no state is shared between tests.
 */
using System.Collections.ObjectModel;
using NovelSPECTAcqDefine;
using NovelSPECTAcqParamControl.MainParamCtrls.Models;
using NovelSPECTAcqParamControl.MainParamCtrls.Utils.NovelRules;
using Xunit;

namespace NovelSPECTGatingActivity.Tests
{
    public class AcqImageSetModelTests
    {
        [Fact]
        public void PanIsLimitedByTheMatrixSize()
        {
            AcqImageSetModel model = new AcqImageSetModel();
            model.NovelMatrix = "128x64";

            // X is set exactly to the 128 width and Y to one past the 64 height, to probe each
            // bound from the accepting and the rejecting side.
            model.ImageShiftX = 128;
            model.ImageShiftY = 65;

            // The expected values show the rule: a shift equal to the size is kept, and one beyond
            // it falls back to 0 rather than being clamped to 64.
            Assert.Equal(128, model.ImageShiftX);
            Assert.Equal(0, model.ImageShiftY);
        }

        [Fact]
        public void MatrixZoomAndPanComeBackFromTheDetectorParams()
        {
            AcqImageSetModel model = new AcqImageSetModel();
            model.NovelMatrix = "256x256";
            model.ImageZoom = 1.5f;
            model.ImageShiftX = -10;
            model.ImageShiftY = 20;
            NovelDetectorImaging imaging = new NovelDetectorImaging();

            // GetParams writes into the struct through ref, and SetParams then fills a fresh model
            // from it, so both directions of the mapping are checked.
            model.GetParams(ref imaging);
            AcqImageSetModel loaded = new AcqImageSetModel();
            loaded.SetParams(imaging);

            // The "256x256" string is expected to be split into a numeric width of 256.
            Assert.Equal(256, imaging.nMatrixX);
            Assert.Equal("256x256", loaded.NovelMatrix);
            Assert.Equal(1.5f, loaded.ImageZoom);
            Assert.Equal(-10, loaded.ImageShiftX);
            Assert.Equal(20, loaded.ImageShiftY);
        }
    }

    public class AcqEnergyAndCorrectionModelTests
    {
        /// <summary>
        /// Gives the model two name-to-ID pairs whose Value strings ("1", "2") are what the lookup
        /// turns into numeric IDs.
        /// </summary>
        private static AcqEnergyAndCorrectionModel ModelWithCollimators()
        {
            AcqEnergyAndCorrectionModel model = new AcqEnergyAndCorrectionModel();
            model.CollimatorSource = new ObservableCollection<NovelValue>()
            {
                new NovelValue() { Name = "LEHR", Value = "1" },
                new NovelValue() { Name = "LEGP", Value = "2" }
            };
            return model;
        }

        [Fact]
        public void CollimatorIdIsTakenFromTheChosenName()
        {
            AcqEnergyAndCorrectionModel model = ModelWithCollimators();
            model.CollimatorName = "LEGP";
            model.UseFloodCorr = true;
            model.EnergyPreset = "Tc99m";
            NovelDetectorImaging imaging = new NovelDetectorImaging();

            model.GetParam(ref imaging);

            // LEGP maps to Value "2", so the numeric ID 2 shows the ID comes from the chosen
            // entry.
            Assert.Equal(2, imaging.nCollID);
            Assert.Equal("LEGP", imaging.strCollName);
            Assert.True(imaging.bUseFloodCorr);
            Assert.Equal("Tc99m", imaging.strEnergySession);
        }

        [Fact]
        public void AnUnlistedCollimatorKeepsTheEarlierId()
        {
            AcqEnergyAndCorrectionModel model = ModelWithCollimators();
            model.CollimatorName = "MEGP";
            // The ID is preset to 7 so the test can show that a name missing from the source
            // leaves it untouched.
            NovelDetectorImaging imaging = new NovelDetectorImaging() { nCollID = 7 };

            model.GetParam(ref imaging);

            Assert.Equal(7, imaging.nCollID);
        }
    }

    public class NumberRuleTests
    {
        /// <summary>
        /// Both bounds are inclusive: 1 and 100000 pass, while 0 and 100001 fail; null, letters and
        /// a decimal are rejected too.
        /// </summary>
        [Theory]
        [InlineData(null, false)]
        [InlineData("abc", false)]
        [InlineData("1.5", false)]
        [InlineData("0", false)]
        [InlineData("1", true)]
        [InlineData("100000", true)]
        [InlineData("100001", false)]
        public void OnlyWholeNumbersWithinTheBoundsPass(string strValue, bool bValid)
        {
            Assert.Equal(bValid, new NumberRule(1, 100000).IsValidation(strValue));
        }

        [Fact]
        public void WithoutAMessageTheBoundsAreNamed()
        {
            // Without a message argument, ErrorInfo is built from the bounds 0 and 100; a supplied
            // message replaces it verbatim.
            Assert.Equal("值必须在0~100范围", new NumberRule(0, 100).ErrorInfo);
            Assert.Equal("超出范围", new NumberRule(0, 100, "超出范围").ErrorInfo);
        }
    }
}

/*
 * Checks three panel models against their parameter records. The gating model's frame count, frame
 * timing and beat window must survive GetParams and SetParams, with the timing held as text. The
 * custom table height is clamped to the SPECTAcqParamFun limits. The position model restores the
 * default-or-custom choice from a NovelScanLocationParam and fails without a height model.
 */
using NovelSPECTAcqDefine;
using NovelSPECTAcqParamControl.GatingParamCtrls.ViewModel;
using NovelSPECTAcqParamControl.MorePositionCtrls.ViewModel;
using Xunit;

namespace NovelSPECTGatingActivity.Tests
{
    public class NovelGatingViewModuleTests
    {
        [Fact]
        public void FramesTimingAndWindowComeBackFromTheGatedParams()
        {
            NovelGatingViewModule model = new NovelGatingViewModule();
            model.FrameCount = 16;
            // The timing is the text of an enum member name: GetParams turns it into
            // NovelGatedFrameTiming.GTFT_2_3_1_3, and SetParams gives back the same text.
            model.FrameTiming = "GTFT_2_3_1_3";
            model.BeatAcceptWindow = 35;
            NovelGatedParam gatedParam = new NovelGatedParam();

            model.GetParams(ref gatedParam);
            NovelGatingViewModule loaded = new NovelGatingViewModule();
            loaded.SetParams(gatedParam);

            Assert.Equal(16, gatedParam.nFramesPerCycle);
            Assert.Equal(NovelGatedFrameTiming.GTFT_2_3_1_3, gatedParam.eFrameTiming);
            Assert.Equal(35, gatedParam.nBeatAcceptWindow);
            Assert.Equal(16, loaded.FrameCount);
            Assert.Equal("GTFT_2_3_1_3", loaded.FrameTiming);
            Assert.Equal(35, loaded.BeatAcceptWindow);
        }
    }

    public class TableHeightModelTests
    {
        /// <summary>
        /// A value one past either limit comes back as that limit; a value inside is kept as given.
        /// </summary>
        [Theory]
        [InlineData(120.0, 120.0)]
        [InlineData(SPECTAcqParamFun.dTableHeightMax + 1, SPECTAcqParamFun.dTableHeightMax)]
        [InlineData(SPECTAcqParamFun.dTableHeightMin - 1, SPECTAcqParamFun.dTableHeightMin)]
        public void CustomHeightIsClampedToTheTableLimits(double dHeight, double dExpected)
        {
            TableHeightModel model = new TableHeightModel();

            model.DefinitionTableHeight = dHeight;

            Assert.Equal(dExpected, model.DefinitionTableHeight);
        }

        [Fact]
        public void LoadedParamsRestoreTheCustomChoice()
        {
            AcqMorePositionSetModel model = new AcqMorePositionSetModel();
            // The stored custom height of 500 is past the maximum, so loading must clamp it just
            // as the setter does. The default of 90 comes back as stored, and false for
            // bDefaultAcqTableHeight must turn the custom choice on.
            NovelScanLocationParam locationParam = new NovelScanLocationParam()
            {
                bDefaultAcqTableHeight = false,
                nDefaultTableHeight = 90,
                nDefinitionTableHeight = 500
            };

            Assert.True(model.SetParams(locationParam));

            Assert.False(model.TableHeightSetModel.UseDefaultTableHeight);
            Assert.True(model.TableHeightSetModel.UseCustomTableHeight);
            Assert.Equal(90, model.TableHeightSetModel.DefaultTableHeight);
            Assert.Equal(SPECTAcqParamFun.dTableHeightMax, model.TableHeightSetModel.DefinitionTableHeight);
        }

        [Fact]
        public void WithoutAHeightModelLoadingFails()
        {
            // With no height model, SetParams reports false instead of throwing.
            AcqMorePositionSetModel model = new AcqMorePositionSetModel() { TableHeightSetModel = null };

            Assert.False(model.SetParams(new NovelScanLocationParam()));
        }
    }
}

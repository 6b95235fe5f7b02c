/*
 * Checks that VersioningService resolves a view-model enum to its class only when the server
 * version last passed to InitSupportedViewModels is high enough.
 */
using System;
using Seldetro.Core.Enums;
using Seldetro.Core.Services;
using Seldetro.Core.ViewModels.Reports;
using Xunit;

namespace Seldetro.Tests
{
    public class VersioningServiceTests
    {
        [Fact]
        public void ServerOfSameMajorMinorGetsTheScreensClass()
        {
            VersioningService.InitSupportedViewModels(new Version(1, 0, 7));

            Assert.Equal(typeof(ReportsViewModel), VersioningService.GetType(ViewModelType.ReportsViewModel));
        }

        [Fact]
        public void ServerBelowTheClassVersionGetsNull()
        {
            VersioningService.InitSupportedViewModels(new Version(20, 1));
            // Called right after a higher version, so the null result also shows that the later,
            // lower version replaces the earlier one.
            VersioningService.InitSupportedViewModels(new Version(0, 9, 9));

            Assert.Null(VersioningService.GetType(ViewModelType.ReportsViewModel));
        }
    }
}

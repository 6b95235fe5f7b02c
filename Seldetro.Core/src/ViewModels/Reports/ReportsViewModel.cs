/*
 * Shows one report, chosen by id, and lets the user share it as a PDF, toggle the report's insem
 * filter or open quick sort. Initialize reads the report id from the navigation parameter and
 * builds the setup menu with a share entry. For LED-enabled users who are not view-only, it adds a
 * LED entry when the id is in the LED report list. ApiCall and UpdateSortingApiCall supply the
 * fetch and sort-save requests, and both read ReportId, FilterColumnName and SortFilterModel.
 * InitSpecialAction sets up the filter toggle once per instance from the response metadata, and
 * the share command renders the current ReportItems into a PDF on a background task.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Seldetro.Core.Extensions;
using Seldetro.Core.Infra;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Models.Chart.Setup;
using Seldetro.Core.Models.Events;
using Seldetro.Core.Models.Led;
using Seldetro.Core.Models.Reports;
using Seldetro.Core.Models.Reports.Client;
using Seldetro.Core.Models.Reports.Enums;
using MvvmCross.Commands;
using Syncfusion.Drawing;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Tables;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Seldetro.Core.ViewModels.Reports
{

    [Versioning((ViewModelType.ReportsViewModel))]
    public class ReportsViewModel : BaseReportsViewModel
    {
        private int _reportId;
        private bool _isEmbeddedReport;
        private MvxAsyncCommand _showQuickSortCommand;

        public int ReportId
        {
            get => _reportId;
            set => SetProperty(ref _reportId, value);
        }

        public bool IsEmbeddedReport
        {
            get => _isEmbeddedReport;
            set => SetProperty(ref _isEmbeddedReport, value);
        }

        /// <summary>
        /// ReportItems starts as an empty list, so BuildTable finds no rows before data arrives.
        /// The filter object exists before InitSpecialAction touches it.
        /// </summary>
        public ReportsViewModel(bool isEmbeddedReport = false)
        {
            Title = "";
            ReportItems = new List<ReportRowViewModel>();

            InsemFilter = new ReportInsemFilter();
            IsEmbeddedReport = isEmbeddedReport;
        }
        /// <summary>
        /// Created on first access and reused on every later access.
        /// </summary>
        public MvxAsyncCommand ShowQuickSortCommand => _showQuickSortCommand = _showQuickSortCommand ?? new MvxAsyncCommand(NavigateToQuickSort);

        /// <summary>
        /// False when no login data is present or when sorting is disabled.
        /// </summary>
        public bool IsQuickSortAvailable => AppServices.LoginService.LoginData?.IsSortingEnabled ?? false;

        public override async Task Initialize()
        {

            await base.Initialize();

            // Without a navigation parameter, ReportId keeps its current value, which is 0 on a
            // fresh instance. That id is the one ApiCall requests.
            if (NavigationParameter != null)
            {
                ReportId = NavigationParameter.EntityId;
            }

            // A capacity of 2 fits the share entry plus the optional LED entry added below.
            LedSetupMenus = new List<SetupMenu>(2)
            {
                new SetupMenu
                {
                    Title = TextSourceValueConverter.Instance.GetTranslation("SharingFile_ShareMenuItem"),
                    Command = ShareCommand
                }
            };

            var loginData = AppServices?.LoginService?.LoginData;

            // The LED report list is fetched only when login data exists, LED operation is enabled
            // and the user is not view-only.
            if (loginData != null && loginData.IsLedOperationEnabled && !IsViewOnlyUser)
            {
                var reportlist = await AppServices.DataService.GetLedReportList();

                if (reportlist.HasData && reportlist.Data.Reports.IsNotNullOrEmpty())
                {
                    // The LED item is added only when this report's id appears in the fetched
                    // list. A failed or empty response leaves just the share entry.
                    if (reportlist.Data.Reports.Any(r => r.Id == ReportId))
                    {
                        LedSetupMenus.Add(new SetupMenu
                        {
                            Title = TextSourceValueConverter.Instance.GetTranslation("Led_TurnLedOnTitle"),
                            Command = TurnOnLedCommand
                        });
                    }
                }
            }

            ViewModelInitialize = true;
        }

        public override void FinishLoading()
        {
            // The tracked view name embeds the report name. With no response loaded, it becomes
            // just "report_".
            AppServices.AnalyticBizModelProvider.TrackView($"report_{ReportResponse?.Meta?.ReportName}", IsFinishingEntity);
        }

        protected override void InitSpecialAction()
        {
            base.InitSpecialAction();

            // Reports without filter metadata leave the toggle in its default state.
            if (ReportResponse?.Meta?.Filter == null)
            {
                return;
            }

            // The IsInitialised guard stops repeat calls from overwriting the user's toggle state
            // with the server's FilterValue.
            if (InsemFilter.IsInitialised)
            {
                return;
            }

            InsemFilter.IsVisible = true;
            InsemFilter.IsEnabeld = true;
            InsemFilter.Title = TextSource[ReportResponse.Meta.Filter.FilterLocalization];
            InsemFilter.IsSelected = ReportResponse.Meta.Filter.FilterValue;
            InsemFilter.FilterAction = ForInsemFilterAction;
            InsemFilter.IsInitialised = true;
        }

        private async Task NavigateToQuickSort()
        {
            await AppServices.NavigationService.NavigateToView(ViewModelType.QuickSortViewModel);
        }

        /// <summary>
        /// Called with the new toggle state. When selected, the filter's column name goes to the
        /// next request; when cleared, null goes instead. A refresh is then started without being
        /// awaited.
        /// </summary>
        private void ForInsemFilterAction(bool selected)
        {
            try
            {
                // Because RefreshData is not awaited, the finally block re-enables the toggle as
                // soon as the refresh has been started, not when it ends.
                InsemFilter.IsEnabeld = false;
                var eventName = $"filter_{ReportResponse.Meta.Filter.FilterColumnName}";
                AppServices.AnalyticBizModelProvider.TrackEvent(eventName, selected.ToString(), IsFinishingEntity);
                FilterColumnName = selected ? ReportResponse.Meta.Filter.FilterColumnName : null;
                NeedToRefesh = true;
                RefreshData().SafeFireAndForget(true);
            }
            finally
            {
                InsemFilter.IsEnabeld = true;
            }
        }

        protected override Task<Models.Infra.WebResult<ReportResponseModel>> ApiCall()
        {
            // Each fetch passes the current filter column, filter text, default-filter flag, limit
            // and sort text, so a change to any of them takes effect on the next refresh.
            return AppServices.DataService.GetReport(ReportId, FilterColumnName, SortFilterModel.FilterText, UseDefualtFilter, LimitReport, SortFilterModel.SortText);
        }

        protected override Task<Models.Infra.WebResult<ReportSortSavingModel>> UpdateSortingApiCall()
        {
            // The save model pairs the new sort with the ReportUid and ReportTime of the loaded
            // response, so ReportResponse and its Meta must be set before this runs.
            var model = new ReportSortSavingModel()
            {
                ReportUid = ReportResponse.Meta.ReportUid,
                ReportId = ReportId,
                NewSortBy = SortFilterModel.SortTextForSaveModel,
                PastReportTime = ReportResponse.Meta.ReportTime
            };
            return AppServices.DataService.SaveReportSorting(model);
        }

        #region Share PDF

        private ICommand _shareCommand;

        public ICommand ShareCommand
        {
            get
            {
                // Created on first access and reused afterwards.
                _shareCommand = _shareCommand ?? new MvxAsyncCommand(BuildLightTablePdf);

                return _shareCommand;
            }
        }

        private async Task BuildLightTablePdf()
        {
            try
            {
                IsLoading = true;

                // The PDF is built inside Task.Run. Because of ConfigureAwait(false), the saving
                // and sharing that follow may continue off the calling context.
                var stream = await Task.Run(() =>
                {

                    var document = new PdfDocument { PageSettings = { Orientation = PdfPageOrientation.Portrait } };
                    var page = document.Pages.Add();

                    // The header is 60 points high and the footer 50, both spanning the first
                    // page's client width. Each is assigned as a document template rather than
                    // drawn on one page.
                    RectangleF bounds = new RectangleF(0, 0, document.Pages[0].GetClientSize().Width, 60);

                    PdfPageTemplateElement headerTemplate = new PdfPageTemplateElement(bounds);

                    string reportName = ReportResponse?.Meta != null ? TextSource[ReportResponse.Meta.ReportName] : "";

                    headerTemplate.Graphics.DrawString(reportName, new PdfStandardFont(PdfFontFamily.Helvetica, 24), new PdfSolidBrush(Color.Black), bounds, new PdfStringFormat(PdfTextAlignment.Center));
                    document.Template.Top = headerTemplate;

                    RectangleF footerBounds = new RectangleF(0, 0, document.Pages[0].GetClientSize().Width, 50);
                    PdfPageTemplateElement footer = new PdfPageTemplateElement(footerBounds);
                    PdfPageNumberField pageNumber = new PdfPageNumberField(new PdfStandardFont(PdfFontFamily.Helvetica, 7), new PdfSolidBrush(Color.Black));
                    PdfPageCountField count = new PdfPageCountField(pageNumber.Font, pageNumber.Brush);
                    // In the format string, {0} takes the current page number and {1} the page
                    // count, e.g. "Page 2 of 5" with the translated words. The doubled braces keep
                    // them literal inside the interpolated string.
                    var compositeField = new PdfCompositeField(pageNumber.Font, pageNumber.Brush, $"{TextSource["SharingFile_Page"]} {{0}} {TextSource["SharingFile_Of"]} {{1}}", pageNumber, count);
                    compositeField.Bounds = footer.Bounds;
                    compositeField.Draw(footer.Graphics, new PointF(470, 40));
                    document.Template.Bottom = footer;

                    BuildTable(page);

                    // The memory stream is passed on to the share provider and is not disposed in
                    // this method.
                    var memoryStream = new MemoryStream();
                    document.Save(memoryStream);
                    document.Close(true);

                    return memoryStream;
                }).ConfigureAwait(false);

                if (stream != null)
                {
                    // The file name uses the raw report name, not the translated title drawn in
                    // the header.
                    var fileName = ReportResponse.Meta.ReportName + ".pdf";

                    var isSaved = await AppServices.ShareFileProvider.Save(fileName, stream);
                    IsLoading = false;
                    if (isSaved)
                    {
                        // Sharing is offered only when the save reports success.
                        AppServices.ShareFileProvider.ShareFile(fileName, TextSource["SharingFile_ChooseApp"]);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in building, saving or sharing is logged rather than rethrown. The
                // finally block clears the loading flag on every path.
                AppServices.LogService.HandleException(ex);
            }
            finally
            {
                IsLoading = false;
            }


        }

        private void BuildTable(PdfPage page)
        {
            // With no rows, the PDF keeps only its header and footer.
            if (ReportItems.IsNullOrEmpty())
            {
                return;
            }

            PdfLightTable pdfLightTable = new PdfLightTable
            {
                Style = { ShowHeader = true },
                DataSourceType = PdfLightTableDataSourceType.TableDirect
            };

            pdfLightTable.Style.HeaderStyle = new PdfCellStyle(new PdfStandardFont(PdfFontFamily.TimesRoman, 11), PdfBrushes.White, PdfPens.White)
            {
                BackgroundBrush = PdfBrushes.Gray
            };

            pdfLightTable.Style.HeaderStyle.StringFormat = new PdfStringFormat(PdfTextAlignment.Center)
            {
                LineAlignment = PdfVerticalAlignment.Middle
            };

            // Column titles come from the first row alone. Every row must therefore carry the same
            // cells in the same order for its values to line up under the headers.
            var existing = ReportItems.FirstOrDefault();

            var columnHeader = new List<string>();
            if (existing != null)
            {
                columnHeader = existing.DisplayCells.Values.Select(c => c.DisplayTitle).ToList();

                // The translated name of the report-key column becomes the first header, placed
                // above each row's DisplayTitle. When no column has that meta type, the headers
                // start with the first cell title instead.
                var column = ReportResponse.Columns.FirstOrDefault(c => c.MobileMetaType == MobileColumnMetaType.ReportKey);
                if (column != null)
                {
                    columnHeader.Insert(0, TextSource[column?.Name]);
                }
            }

            foreach (var name in columnHeader)
            {
                pdfLightTable.Columns.Add(new PdfColumn()
                {
                    ColumnName = name,
                    StringFormat = pdfLightTable.Style.HeaderStyle.StringFormat,
                });
            }

            // Each row is its DisplayTitle followed by its cell values. For example, title "A"
            // with cells 5 and 7 becomes ["A", "5", "7"].
            foreach (var item in ReportItems)
            {
                var row = new List<string>(1)
                {
                    item.DisplayTitle
                };

                row.AddRange(item.DisplayCells.Values.Select(cell => cell.DisplayValue));

                pdfLightTable.Rows.Add(row.ToArray());
            }

            // The table is drawn starting at the top-left corner of the first page.
            pdfLightTable.Draw(page, new PointF(0, 0));
        }


        #endregion
        /// <summary>
        /// Clearing the response and the rows after the base teardown releases the report data held
        /// by this instance.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            ReportResponse = null;
            ReportItems = null;
        }

    }
}

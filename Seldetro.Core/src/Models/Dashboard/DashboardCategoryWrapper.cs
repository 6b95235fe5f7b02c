/*
 * Presents one dashboard report category. The constructors resolve the category icon and
 * translated name, and two lazily created commands forward clicks to the callbacks passed in.
 * Report item clicks call ReportClickFunc with the clicked ReportHeaderModel. The KPI click calls
 * KpiClickFunc with Category. Values, color, add-button flag and report items are set from
 * outside.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Reports;
using Seldetro.Core.Models.Reports.Enums;
using MvvmCross.Commands;

namespace Seldetro.Core.Models.Dashboard
{
    public class DashboardCategoryWrapper
    {
        private string _secondaryValue;
        private ICommand _reportItemClick;
        private ICommand _kpiItemClick;
        /// <summary>
        /// Set only by the constructors; a null callback makes the matching command do nothing.
        /// </summary>
        public Func<ReportHeaderModel, Task> ReportClickFunc { get; }
        public Func<ReportCategory, Task> KpiClickFunc { get; }

        public KpiName KpiNameEnumeration { get; set; }

        public ReportCategory Category { get; set; }

        public string CategoryName { get; set; }

        public string CategoryIcon { get; set; }

        public string KpiName { get; set; }
        
        public string MainValue { get; set; }

        public string MainValueColor { get; set; }

        public bool ShowAddButton { get; set; }

        public string SecondaryValue
        {
            get => _secondaryValue;
            // Null or empty becomes an empty string; any other value is stored wrapped in
            // parentheses, so "12" reads back as "(12)" and setting that again gives "((12))".
            set => _secondaryValue = string.IsNullOrEmpty(value) ? string.Empty : $"({value})";
        }

        public ObservableCollection<ReportHeaderModel> ReportItems { get; set; }

        public DashboardCategoryWrapper(ReportCategory category, Func<ReportHeaderModel, Task> reportClick,
            Func<ReportCategory, Task> kpiClick, KpiName kpiNameEnumeration)
        {
            CategoryIcon = ReportHelper.GetIconByReportCategory(category);
            CategoryName = TextSourceValueConverter.Instance.GetTranslation(category.ToString());
            ReportClickFunc = reportClick;
            KpiClickFunc = kpiClick;
            Category = category;
            KpiNameEnumeration = kpiNameEnumeration;
        }

        /// <summary>
        /// Leaves KpiClickFunc null and KpiNameEnumeration at its default, so KpiItemClickCommand
        /// does nothing for wrappers built here.
        /// </summary>
        public DashboardCategoryWrapper(ReportCategory category, Func<ReportHeaderModel, Task> reportClick)
        {
            CategoryIcon = ReportHelper.GetIconByReportCategory(category);
            CategoryName = TextSourceValueConverter.Instance.GetTranslation(category.ToString());
            ReportClickFunc = reportClick;
            Category = category;
        }

        /// <summary>
        /// Created on first access and cached, so bindings keep receiving the same command
        /// instance.
        /// </summary>
        public ICommand ReportItemClickCommand => _reportItemClick
                   ?? (_reportItemClick = new MvxAsyncCommand<ReportHeaderModel>(OnReportItemClick));

        public ICommand KpiItemClickCommand =>
            _kpiItemClick ?? (_kpiItemClick = new MvxAsyncCommand(OnKpiItemClick));

        private async Task OnReportItemClick(ReportHeaderModel model)
        {
            if (ReportClickFunc != null)
            {
                await ReportClickFunc.Invoke(model);
            }
        }

        private async Task OnKpiItemClick()
        {
            if (KpiClickFunc != null)
            {
                await KpiClickFunc.Invoke(Category);
            }
        }
    }
}

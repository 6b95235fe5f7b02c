/*
 * Supplies the fragments shown as pages in a ViewPager. It either builds them from the child view
 * models of a known parent view model or takes a ready-made list of fragments. Each built page is
 * a fragment created by reflection with its ViewModel set before it is stored.
 * FragmentStatePagerAdapter then reads Count and GetItem to show them, and ClearItems empties the
 * pages and tells the pager to redraw.
 */
using System.Collections.Generic;
using Android.Runtime;
using Android.Support.V4.App;
using MvvmCross.Droid.Support.V4;
using System.Linq;
using Seldetro.Droid.Views.Frags.Reports.ExpectedCalving.Chart;
using Seldetro.Core.ViewModels.ExpectedCalving.Chart;
using Seldetro.Core.ViewModels.ExpectedCalving;
using Seldetro.Droid.Views.Frags.Reports.ExpectedCalving;
using Seldetro.Core.ViewModels.Reports;
using Seldetro.Droid.Views.Frags.Reports;
using Seldetro.Core.ViewModels.Cards.CowCard;
using Seldetro.Droid.Views.Frags.Cards.CowCards;
using Seldetro.Core.ViewModels.Cards.GroupCard;
using Seldetro.Droid.Views.Frags.Cards.GroupCard;
using Seldetro.Core.ViewModels.Terminal.MilkingEffectiveness;
using Seldetro.Droid.Views.Frags.Terminal.MilkingEffectiveness;
using Seldetro.Core.Infra;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Enums;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace Seldetro.Droid.Adapters
{
    public class ViewPagerAdapter : FragmentStatePagerAdapter
    {           
        private readonly List<Fragment> _views;

        /// <summary>
        /// Every public constructor chains here, so the list exists before the other constructors
        /// fill or replace it.
        /// </summary>
        private ViewPagerAdapter(FragmentManager fm) : base(fm){
            _views = new List<Fragment>();
        }

        public ViewPagerAdapter(FragmentManager fm, IMvxViewModel baseVm)
            : this(fm)
        {
            // The order of the AddTab calls in each case sets the left-to-right page order, and a
            // null child view model simply produces no page.
            switch (baseVm)
            {
                case CowCardViewModel cowCardVm:
                    AddTab<CowEventView, CowEventViewModel>(cowCardVm.CardEventVm);
                    AddTab<CowChartView, CowChartViewModel>(cowCardVm.CardChartVm);
                    AddTab<CowDetailsView, CowDetailsViewModel>(cowCardVm.CardDetailsVm);
                    break;
                case GroupCardViewModel groupCardVm:
                    AddTab<GroupDetailsView, GroupDetailsViewModel>(groupCardVm.GroupDetailsVm);
                    AddTab<GroupChartView, GroupChartViewModel>(groupCardVm.GroupChartVm);
                    AddTab<GroupMembersView, GroupMembersViewModel>(groupCardVm.GroupMembersVm);
                    break;
                case ExpectedCalvingViewModel expectedCalvingVm:
                    AddTab<ExpectedCalvingChartView, ExpectedCalvingChartViewModel>(expectedCalvingVm.ChartViewModel);
                    AddTab<ReportsView, ReportsViewModel>(expectedCalvingVm.ReportsVM);
                    break;
                case MilkingEffectivenessViewModel megVM:
                    // The "as" cast yields null when the stored view model has a different type,
                    // so that page is left out instead of throwing.
                    var MilkedCowVM = megVM.MilkingKpiWrapper.KpiVms[MilkingEffectivenessTabType.Cows] as MilkedCowViewModel;
                    if (MilkedCowVM != null)
                    {
                        AddTab<MilkedCowView, MilkedCowViewModel>(MilkedCowVM);
                    }
                    var MilkInWeightVM = megVM.MilkingKpiWrapper.KpiVms[MilkingEffectivenessTabType.Milk] as MilkingInWeightViewModel;
                    if (MilkInWeightVM != null)
                    {
                        AddTab<MilkingInWeightView, MilkingInWeightViewModel>(MilkInWeightVM);
                    }
                    break;
                // An unrecognised view model is logged and the adapter is left with no pages, so
                // Count returns 0.
                default:
                    AppServices.GetIocDependcy<ILogService>().LogInfoAndBreak(
                        $"Missing ICardViewModel type {baseVm}");
                    break;
            }
        }

        public ViewPagerAdapter(FragmentManager fm, List<MvxFragment> views)
            : this (fm)
            {
            // Replaces the empty list from the chained constructor. An element that is not a
            // Fragment throws InvalidCastException.
            _views = views.Cast<Fragment>().ToList();
        }

        public ViewPagerAdapter(FragmentManager fm, List<IMvxView> views)
            : this(fm)
        {
            _views = views.Cast<Fragment>().ToList();
        }

        /// <summary>
        /// Creates a page only for a non-null view model. Activator.CreateInstance requires TView
        /// to have a public parameterless constructor.
        /// </summary>
        private void AddTab<TView, TViewModel>(TViewModel vm)
            where TView : MvxFragment
            where TViewModel : IMvxViewModel
        {
            if (vm == null)
            {
                return;
            }

            if (System.Activator.CreateInstance(typeof(TView)) is TView fragment)
            {
                // The view model is assigned before the fragment is stored, so it is set before
                // the pager first shows that page.
                fragment.ViewModel = vm;
                _views.Add(fragment);
            }
        }


        public override int Count
        {
            get
            {
                // Returns 0 when the list is null.
                return _views?.Count ?? 0;
            }
        }

        public override Fragment GetItem(int position)
        {
            return _views.GetItemInIndex(position, true);
        }

        public int GetIndex(MvxFragment frag) 
        {
            // Returns -1 when the fragment is not one of the adapter's pages.
            return _views.IndexOf(frag);
        }

        public void ClearItems()
        {
            _views.Clear();
            // Without this notification the pager would keep showing the removed pages.
            this.NotifyDataSetChanged();
        }
    }
}

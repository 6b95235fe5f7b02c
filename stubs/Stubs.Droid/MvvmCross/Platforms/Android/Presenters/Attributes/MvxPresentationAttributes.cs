// Replacement of MvvmCross's Android platform (presentation attributes), written from Seldetro's callers.
using System;
using MvvmCross.Presenters.Attributes;

namespace MvvmCross.Platforms.Android.Presenters.Attributes
{
    /// <summary>
    /// Inclusive pops the named back-stack entry too. No, Enabled and PopUntil are the app's own values (its
    /// presenter of the time is not in the source); the presenter here keeps them on the attribute only.
    /// </summary>
    public enum MvxPopBackStack
    {
        None = 0,
        Inclusive = 1,
        No = 100,
        Enabled = 101,
        PopUntil = 102
    }

    /// <summary>
    /// The view is an activity, started through the host.
    /// </summary>
    public class MvxActivityPresentationAttribute : MvxBasePresentationAttribute
    {
    }

    /// <summary>
    /// The view is a fragment put into <see cref="FragmentContentId"/> of the activity whose view model is
    /// <see cref="ActivityHostViewModelType"/> (the current activity when null).
    /// </summary>
    public class MvxFragmentPresentationAttribute : MvxBasePresentationAttribute
    {
        public const int DefaultFragmentContentId = 16908290;
        public const int Default = int.MinValue;

        public MvxFragmentPresentationAttribute(
            Type activityHostViewModelType = null,
            int fragmentContentId = DefaultFragmentContentId,
            bool addToBackStack = false,
            int enterAnimation = Default,
            int exitAnimation = Default,
            int popEnterAnimation = Default,
            int popExitAnimation = Default,
            int transitionStyle = Default,
            Type fragmentHostViewType = null,
            bool isCacheableFragment = false,
            string tag = null,
            string popBackStackImmediateName = "",
            MvxPopBackStack popBackStackImmediateFlag = MvxPopBackStack.Inclusive)
        {
            ActivityHostViewModelType = activityHostViewModelType;
            FragmentContentId = fragmentContentId;
            AddToBackStack = addToBackStack;
            EnterAnimation = enterAnimation;
            ExitAnimation = exitAnimation;
            PopEnterAnimation = popEnterAnimation;
            PopExitAnimation = popExitAnimation;
            TransitionStyle = transitionStyle;
            FragmentHostViewType = fragmentHostViewType;
            IsCacheableFragment = isCacheableFragment;
            Tag = tag;
            PopBackStackImmediateName = popBackStackImmediateName;
            PopBackStackImmediateFlag = popBackStackImmediateFlag;
        }

        public MvxFragmentPresentationAttribute(Type activityHostViewModelType, int fragmentContentId, bool addToBackStack, MvxPopBackStack popBackStack)
            : this(activityHostViewModelType, fragmentContentId, addToBackStack, popBackStackImmediateFlag: popBackStack)
        {
        }

        public Type ActivityHostViewModelType { get; set; }

        public int FragmentContentId { get; set; }

        public bool AddToBackStack { get; set; }

        public int EnterAnimation { get; set; }

        public int ExitAnimation { get; set; }

        public int PopEnterAnimation { get; set; }

        public int PopExitAnimation { get; set; }

        public int TransitionStyle { get; set; }

        public Type FragmentHostViewType { get; set; }

        public bool IsCacheableFragment { get; set; }

        public string Tag { get; set; }

        public string PopBackStackImmediateName { get; set; }

        public MvxPopBackStack PopBackStackImmediateFlag { get; set; }

        /// <summary>
        /// The app's own value (e.g. its Activities.Main.MvxPopBackStack.CurrentGroup); kept, not acted on.
        /// </summary>
        public object PopBackStackTypeArgument { get; set; }
    }
}

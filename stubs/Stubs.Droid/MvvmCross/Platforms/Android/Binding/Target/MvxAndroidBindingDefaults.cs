// Replacement of MvvmCross's Android platform (the built-in target bindings of Android views), written from Seldetro's callers.
using System;
using System.Windows.Input;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;

namespace MvvmCross.Platforms.Android.Binding.Target
{
    /// <summary>
    /// View: Click (command; the view is enabled while the command can execute), Visible, Hidden, Visibility
    /// (ViewStates or a truth). TextView: Text (two-way on an EditText). CompoundButton: Checked (two-way).
    /// ImageView: DrawableId, DrawableName. Everything else binds through properties and events by name.
    /// </summary>
    internal static class MvxAndroidBindingDefaults
    {
        private static readonly Lazy<MvxTargetBindingFactoryRegistry> _registry = new Lazy<MvxTargetBindingFactoryRegistry>(() =>
        {
            var registry = new MvxTargetBindingFactoryRegistry();
            Fill(registry);
            return registry;
        });

        /// <summary>The registry used when no setup has registered one.</summary>
        public static IMvxTargetBindingFactoryRegistry Registry => _registry.Value;

        /// <summary>
        /// Only these eight bindings are registered in this stub; MvvmCross's Android setup
        /// registers many more, such as Progress on a SeekBar and Rating on a RatingBar.
        /// </summary>
        public static void Fill(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterCustomBindingFactory<View>(MvxAndroidPropertyBinding.View_Click, view => new MvxViewClickBinding(view));
            registry.RegisterCustomBindingFactory<View>("Visible", view => new MvxViewVisibilityBinding(view, v => MvxValueConversion.ToBoolean(v) ? ViewStates.Visible : ViewStates.Gone));
            registry.RegisterCustomBindingFactory<View>("Hidden", view => new MvxViewVisibilityBinding(view, v => MvxValueConversion.ToBoolean(v) ? ViewStates.Gone : ViewStates.Visible));
            registry.RegisterCustomBindingFactory<View>("Visibility", view => new MvxViewVisibilityBinding(view, v => v is ViewStates states ? states : MvxValueConversion.ToBoolean(v) ? ViewStates.Visible : ViewStates.Gone));
            registry.RegisterCustomBindingFactory<TextView>("Text", textView => new MvxTextViewTextTargetBinding(textView));
            registry.RegisterCustomBindingFactory<CompoundButton>("Checked", button => new MvxCompoundButtonCheckedTargetBinding(button));
            registry.RegisterCustomBindingFactory<ImageView>(MvxAndroidPropertyBinding.ImageView_DrawableId, imageView => new MvxImageViewDrawableTargetBinding(imageView, false));
            registry.RegisterCustomBindingFactory<ImageView>("DrawableName", imageView => new MvxImageViewDrawableTargetBinding(imageView, true));
        }

        private sealed class MvxViewClickBinding : MvxAndroidTargetBinding<View, ICommand>
        {
            private ICommand _command;

            public MvxViewClickBinding(View view)
                : base(view)
            {
                view.Click += OnClick;
            }

            protected override void SetValueImpl(View target, ICommand value)
            {
                if (_command != null)
                    _command.CanExecuteChanged -= OnCanExecuteChanged;

                _command = value;
                if (_command != null)
                    _command.CanExecuteChanged += OnCanExecuteChanged;

                RefreshEnabled();
            }

            private void OnClick(object sender, EventArgs e)
            {
                if (_command != null && _command.CanExecute(null))
                    _command.Execute(null);
            }

            private void OnCanExecuteChanged(object sender, EventArgs e)
            {
                MvxUiThread.Run(RefreshEnabled);
            }

            private void RefreshEnabled()
            {
                if (Target != null)
                    Target.Enabled = _command?.CanExecute(null) ?? false;
            }

            protected override void Dispose(bool isDisposing)
            {
                if (isDisposing)
                {
                    if (Target != null)
                        Target.Click -= OnClick;
                    if (_command != null)
                        _command.CanExecuteChanged -= OnCanExecuteChanged;
                }

                base.Dispose(isDisposing);
            }
        }

        private sealed class MvxViewVisibilityBinding : MvxAndroidTargetBinding<View, object>
        {
            private readonly Func<object, ViewStates> _toVisibility;

            public MvxViewVisibilityBinding(View view, Func<object, ViewStates> toVisibility)
                : base(view)
            {
                _toVisibility = toVisibility;
            }

            protected override void SetValueImpl(View target, object value)
            {
                target.Visibility = _toVisibility(value);
            }
        }

        private sealed class MvxTextViewTextTargetBinding : MvxAndroidTargetBinding<TextView, string>
        {
            private bool _subscribed;

            public MvxTextViewTextTargetBinding(TextView textView)
                : base(textView)
            {
            }

            public override MvxBindingMode DefaultMode => Target is EditText ? MvxBindingMode.TwoWay : MvxBindingMode.OneWay;

            public override void SubscribeToEvents()
            {
                if (_subscribed || Target == null)
                    return;

                Target.AfterTextChanged += OnAfterTextChanged;
                _subscribed = true;
            }

            protected override bool ShouldSkipSetValueForViewSpecificReasons(object target, object value)
            {
                return ((TextView)target).Text == ((string)value ?? string.Empty);
            }

            protected override void SetValueImpl(TextView target, string value)
            {
                target.Text = value;
            }

            private void OnAfterTextChanged(object sender, global::Android.Text.AfterTextChangedEventArgs e)
            {
                FireValueChanged(Target?.Text);
            }

            protected override void Dispose(bool isDisposing)
            {
                if (isDisposing && _subscribed && Target != null)
                    Target.AfterTextChanged -= OnAfterTextChanged;

                _subscribed = false;
                base.Dispose(isDisposing);
            }
        }

        private sealed class MvxCompoundButtonCheckedTargetBinding : MvxAndroidTargetBinding<CompoundButton, bool>
        {
            private bool _subscribed;

            public MvxCompoundButtonCheckedTargetBinding(CompoundButton button)
                : base(button)
            {
            }

            public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

            public override void SubscribeToEvents()
            {
                if (_subscribed || Target == null)
                    return;

                Target.CheckedChange += OnCheckedChange;
                _subscribed = true;
            }

            protected override void SetValueImpl(CompoundButton target, bool value)
            {
                target.Checked = value;
            }

            private void OnCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
            {
                FireValueChanged(e.IsChecked);
            }

            protected override void Dispose(bool isDisposing)
            {
                if (isDisposing && _subscribed && Target != null)
                    Target.CheckedChange -= OnCheckedChange;

                _subscribed = false;
                base.Dispose(isDisposing);
            }
        }

        /// <summary>
        /// A drawable resource id (0 clears the image) or, by name, a drawable looked up in the app's resources.
        /// </summary>
        private sealed class MvxImageViewDrawableTargetBinding : MvxAndroidTargetBinding<ImageView, object>
        {
            private readonly bool _byName;

            public MvxImageViewDrawableTargetBinding(ImageView imageView, bool byName)
                : base(imageView)
            {
                _byName = byName;
            }

            public override Type TargetType => _byName ? typeof(string) : typeof(int);

            protected override void SetValueImpl(ImageView target, object value)
            {
                var id = _byName
                    ? string.IsNullOrEmpty(value as string) ? 0 : target.Resources.GetIdentifier((string)value, "drawable", target.Context?.PackageName)
                    : value is int resourceId ? resourceId : 0;

                if (id == 0)
                    target.SetImageDrawable(null);
                else
                    target.SetImageResource(id);
            }
        }
    }
}

// Replacement of MvvmCross's Android platform (binding: a live binding between a source path and a target binding), written from Seldetro's callers.
using System;
using System.Globalization;
using MvvmCross;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platforms.Android.Binding.Target;

namespace MvvmCross.Binding.Bindings
{
    /// <summary>
    /// Source to target (one-way, two-way, one-time): the value goes through the converter and is fitted to the
    /// target's type; when the path cannot be read the fallback value, or else the target type's default, is set.
    /// Target to source (two-way, one-way-to-source): the view's value goes back through ConvertBack into the
    /// last step of the path. Source changes from other threads are handed to the UI thread.
    /// </summary>
    internal sealed class MvxFullBinding : IMvxUpdateableBinding
    {
        private readonly object _target;
        private readonly IMvxTargetBinding _targetBinding;
        private readonly MvxSourcePath _sourcePath;
        private readonly MvxSourcePath _parameterPath;
        private readonly MvxBindingDescription _description;
        private readonly MvxBindingMode _mode;
        private bool _updatingTarget;
        private bool _updatingSource;
        private bool _disposed;

        private MvxFullBinding(object target, IMvxTargetBinding targetBinding, MvxBindingDescription description)
        {
            _target = target;
            _targetBinding = targetBinding;
            _description = description;
            _sourcePath = new MvxSourcePath(description.SourcePath);
            _mode = description.Mode != MvxBindingMode.Default ? description.Mode
                : targetBinding.DefaultMode != MvxBindingMode.Default ? targetBinding.DefaultMode
                : MvxBindingMode.OneWay;

            _sourcePath.Changed += OnSourceChanged;
            if (description.CommandParameterPath != null)
            {
                _parameterPath = new MvxSourcePath(description.CommandParameterPath);
                _parameterPath.Changed += OnSourceChanged;
            }

            if (_mode == MvxBindingMode.TwoWay || _mode == MvxBindingMode.OneWayToSource)
            {
                _targetBinding.ValueChanged += OnTargetChanged;
                _targetBinding.SubscribeToEvents();
            }
        }

        /// <summary>
        /// Null (with a warning) when the target has nothing bindable under the description's target name.
        /// </summary>
        public static MvxFullBinding Create(object target, MvxBindingDescription description)
        {
            // Where the target has nothing bindable, this stub logs a warning and returns null, so
            // no binding exists. MvvmCross instead logs a warning and still builds the binding
            // around a null target binding that ignores every value.
            if (!Registry().TryCreateBinding(target, description.TargetName, out var targetBinding))
            {
                MvxBindingLog.Warning("no target binding '" + description.TargetName + "' on " + target.GetType().FullName + " (binding '" + description + "')");
                return null;
            }

            return new MvxFullBinding(target, targetBinding, description);
        }

        public void SetDataContext(object dataContext)
        {
            if (_disposed)
                return;

            _sourcePath.SetSource(dataContext, _mode == MvxBindingMode.OneWay || _mode == MvxBindingMode.TwoWay);
            _parameterPath?.SetSource(dataContext, true);
            if (_mode != MvxBindingMode.OneWayToSource)
                MvxUiThread.Run(UpdateTarget);
        }

        public void Dispose()
        {
            if (_disposed)
                return;

            _disposed = true;
            _sourcePath.Changed -= OnSourceChanged;
            _sourcePath.Dispose();
            _parameterPath?.Dispose();
            _targetBinding.ValueChanged -= OnTargetChanged;
            _targetBinding.Dispose();
        }

        private static IMvxTargetBindingFactoryRegistry Registry()
        {
            return Mvx.IoCProvider.TryResolve<IMvxTargetBindingFactoryRegistry>(out var registry)
                ? registry
                : MvxAndroidBindingDefaults.Registry;
        }

        private void OnSourceChanged()
        {
            if (!_updatingSource)
                MvxUiThread.Run(UpdateTarget);
        }

        private void UpdateTarget()
        {
            if (_disposed)
                return;

            object value;
            try
            {
                if (_sourcePath.TryGetValue(out value))
                {
                    var parameter = _parameterPath != null && _parameterPath.TryGetValue(out var read) ? read : _description.ConverterParameter;
                    if (_description.Converter != null)
                        value = _description.Converter.Convert(value, _targetBinding.TargetType, parameter, CultureInfo.CurrentUICulture);
                }
                else
                {
                    value = _description.HasFallbackValue ? _description.FallbackValue : null;
                }

                if (!MvxValueConversion.TryConvert(value, _targetBinding.TargetType, out var converted))
                {
                    MvxBindingLog.Warning("cannot put " + value.GetType().Name + " into " + _targetBinding.TargetType.Name + " (binding '" + _description + "' on " + _target.GetType().Name + ")");
                    return;
                }

                _updatingTarget = true;
                _targetBinding.SetValue(converted);
            }
            catch (Exception e)
            {
                MvxBindingLog.Warning("binding '" + _description + "' on " + _target.GetType().Name + " failed: " + e);
            }
            finally
            {
                _updatingTarget = false;
            }
        }

        private void OnTargetChanged(object sender, MvxTargetChangedEventArgs e)
        {
            if (_updatingTarget || _disposed)
                return;

            try
            {
                var value = e.Value;
                if (_description.Converter != null)
                    value = _description.Converter.ConvertBack(value, _sourcePath.ValueType ?? typeof(object), _description.ConverterParameter, CultureInfo.CurrentUICulture);

                _updatingSource = true;
                _sourcePath.TrySetValue(value);
            }
            catch (NotSupportedException)
            {
            }
            catch (Exception ex)
            {
                MvxBindingLog.Warning("binding '" + _description + "' on " + _target.GetType().Name + " could not update its source: " + ex);
            }
            finally
            {
                _updatingSource = false;
            }
        }
    }
}

// Replacement of MvvmCross's Android platform (binding: one fluent binding: Bind(target).For(...).To(...)), written from Seldetro's callers.
using System;
using System.Linq.Expressions;
using MvvmCross.Binding.Bindings;
using MvvmCross.Converters;

namespace MvvmCross.Binding.BindingContext
{
    public class MvxFluentBindingDescription<TTarget, TSource> : IMvxFluentApplicable
        where TTarget : class
    {
        private readonly IMvxBindingContextOwner _owner;
        private readonly TTarget _target;
        private readonly MvxBindingDescription _description = new MvxBindingDescription();

        internal MvxFluentBindingDescription(IMvxBindingContextOwner owner, TTarget target)
        {
            _owner = owner;
            _target = target;
        }

        public MvxFluentBindingDescription<TTarget, TSource> For(string targetPropertyName)
        {
            _description.TargetName = targetPropertyName;
            return this;
        }

        /// <summary>
        /// A property (v => v.Title) or a name-giving call (v => v.BindClick()).
        /// </summary>
        public MvxFluentBindingDescription<TTarget, TSource> For(Expression<Func<TTarget, object>> targetPropertyPath)
        {
            var body = MvxExpressionPath.Unwrap(targetPropertyPath.Body);
            _description.TargetName = body is MethodCallExpression
                ? (string)targetPropertyPath.Compile()(_target)
                : MvxExpressionPath.ToPath(body);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To(string sourcePropertyPath)
        {
            _description.SourcePath = sourcePropertyPath == "." ? string.Empty : sourcePropertyPath ?? string.Empty;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourceProperty)
        {
            _description.SourcePath = MvxExpressionPath.ToPath(sourceProperty.Body);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> Mode(MvxBindingMode mode)
        {
            _description.Mode = mode;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> OneWay() => Mode(MvxBindingMode.OneWay);

        public MvxFluentBindingDescription<TTarget, TSource> TwoWay() => Mode(MvxBindingMode.TwoWay);

        public MvxFluentBindingDescription<TTarget, TSource> OneTime() => Mode(MvxBindingMode.OneTime);

        public MvxFluentBindingDescription<TTarget, TSource> OneWayToSource() => Mode(MvxBindingMode.OneWayToSource);

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(IMvxValueConverter converter, object converterParameter = null)
        {
            _description.Converter = converter;
            _description.ConverterParameter = converterParameter;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(string converterName, object converterParameter = null)
        {
            var converter = MvxValueConverterLookup.Find(converterName)
                ?? throw new InvalidOperationException("No value converter named '" + converterName + "'");
            return WithConversion(converter, converterParameter);
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion<TValueConverter>(object converterParameter = null)
            where TValueConverter : IMvxValueConverter
        {
            return WithConversion((IMvxValueConverter)Activator.CreateInstance(typeof(TValueConverter)), converterParameter);
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithFallback(object fallbackValue)
        {
            _description.HasFallbackValue = true;
            _description.FallbackValue = fallbackValue;
            return this;
        }

        void IMvxFluentApplicable.Apply()
        {
            // When For(...) was never called, this stub throws; MvvmCross instead fills in the
            // target type's default binding name before it applies the binding.
            if (string.IsNullOrEmpty(_description.TargetName))
                throw new InvalidOperationException("A binding of " + typeof(TTarget).Name + " to '" + _description.SourcePath + "' names no target property (For(...))");

            var binding = MvxFullBinding.Create(_target, _description);
            if (binding == null)
                return;

            var context = _owner.BindingContext;
            context.RegisterBinding(_target, binding);
            binding.SetDataContext(context.DataContext);
        }
    }
}

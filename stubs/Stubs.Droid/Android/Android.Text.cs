// Plain stand-in of the Android host (Mono.Android / support libraries) for running Seldetro off the phone:
// Android.Text, Android.Text.Style and Android.Animation as plain values.
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Graphics;
using Java.Lang;

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        Null = 0,
        ClassText = 1,
        ClassNumber = 2,
        TextVariationPassword = 128,
        NumberFlagDecimal = 8192
    }

    public enum SpanTypes
    {
        ExclusiveExclusive = 33
    }

    public interface IEditable : ICharSequence
    {
    }

    public class TextPaint : Paint
    {
    }

    public class SpannableString : Java.Lang.Object, ICharSequence
    {
        private readonly string _text;

        public SpannableString(string source)
        {
            // A null source gives an empty text here, where Android throws on null.
            _text = source ?? string.Empty;
        }

        public int Length() => _text.Length;

        public char CharAt(int index) => _text[index];

        /// <summary>
        /// Spans are not stored here, so nothing shows from them or can be read back as it can on
        /// Android.
        /// </summary>
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
        }

        public IEnumerator<char> GetEnumerator() => _text.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public override string ToString() => _text;
    }

    public class SpannableStringBuilder : SpannableString, IEditable
    {
        public SpannableStringBuilder(string text) : base(text)
        {
        }
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after)
        {
            Text = text;
            Start = start;
            BeforeCount = before;
            AfterCount = after;
        }

        public IEnumerable<char> Text { get; }

        public int Start { get; }

        public int BeforeCount { get; }

        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable)
        {
            Editable = editable;
        }

        public IEditable Editable { get; }
    }
}

namespace Android.Text.Style
{
    public abstract class CharacterStyle : Java.Lang.Object
    {
        public abstract void UpdateDrawState(TextPaint tp);
    }

    public abstract class MetricAffectingSpan : CharacterStyle
    {
        public abstract void UpdateMeasureState(TextPaint textPaint);
    }

    public class ForegroundColorSpan : CharacterStyle
    {
        public ForegroundColorSpan(Color color)
        {
            ForegroundColor = color;
        }

        public int ForegroundColor { get; }

        public override void UpdateDrawState(TextPaint ds) => ds.Color = new Color(ForegroundColor);
    }

    public class StyleSpan : MetricAffectingSpan
    {
        public StyleSpan(TypefaceStyle style)
        {
            Style = style;
        }

        public TypefaceStyle Style { get; }

        public override void UpdateDrawState(TextPaint ds)
        {
        }

        public override void UpdateMeasureState(TextPaint paint)
        {
        }
    }
}

namespace Android.Animation
{
    /// <summary>Animators jump to their end at Start (nothing is drawn).</summary>
    public abstract class Animator : Java.Lang.Object
    {
        public virtual void Start()
        {
        }
    }

    public class AnimatorSet : Animator
    {
        private Animator[] _items = new Animator[0];

        public void PlayTogether(params Animator[] items) => _items = items;

        public override void Start()
        {
            foreach (var item in _items)
            {
                item.Start();
            }
        }
    }

    public class ValueAnimator : Animator
    {
    }

    public class ObjectAnimator : ValueAnimator
    {
        private Java.Lang.Object _target;
        private string _propertyName;
        private float[] _values;

        public static ObjectAnimator OfFloat(Java.Lang.Object target, string propertyName, params float[] values)
        {
            return new ObjectAnimator { _target = target, _propertyName = propertyName, _values = values };
        }

        public ObjectAnimator SetDuration(long duration) => this;

        public override void Start()
        {
            // Only a public, writable float property named like the capitalised name is set, to
            // the last value, and any other target or name does nothing, where Android calls the
            // target's setter.
            var property = _target?.GetType().GetProperty(char.ToUpperInvariant(_propertyName[0]) + _propertyName.Substring(1));
            if (property != null && property.PropertyType == typeof(float) && property.CanWrite && _values.Length > 0)
            {
                property.SetValue(_target, _values[_values.Length - 1]);
            }
        }
    }
}

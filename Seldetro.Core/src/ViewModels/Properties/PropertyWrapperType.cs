/*
 * Kinds of property wrappers, numbered implicitly in the order listed; Text is zero and the
 * default.
 */
using System;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.System.Login;
using MvvmCross.ViewModels;

namespace Seldetro.Core.ViewModels.Properties
{
    public enum PropertyWrapperType
    {
        Text, Numeric, Search, Select, DateTime, Image, DynamicLocalization, LongText
    }
}

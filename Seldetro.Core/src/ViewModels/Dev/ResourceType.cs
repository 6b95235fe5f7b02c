/*
 * Two resource kinds; Image is zero and so the default.
 */
using Seldetro.Core.Infra;
using MvvmCross.ViewModels;

namespace Seldetro.Core.ViewModels.Dev
{
    public enum ResourceType
    {
        Image,
        Color
    }
}

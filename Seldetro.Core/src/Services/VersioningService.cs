/*
 * Builds a static map from VersioningAttribute to the view-model type it decorates, keeping only
 * types whose SupportedVersion is not above the running app version. InitSupportedViewModels scans
 * this assembly and must run before GetType; until then GetType returns null. NavigationService
 * relies on GetType to turn a ViewModelType into a class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;

namespace Seldetro.Core.Services
{
    public static class VersioningService
    {
        private static readonly Dictionary<VersioningAttribute, Type> SupportedViewModels = new Dictionary<VersioningAttribute, Type>();

        public static void InitSupportedViewModels(Version version)
        {
            var vmAssembly = System.Reflection.Assembly.GetAssembly(typeof(VersioningService));

            // Clearing first lets a repeat call rebuild the map for a different version.
            SupportedViewModels.Clear();

            // Only major and minor count. For example, app version 2.5.3 becomes 2.5, so an
            // attribute requiring 2.5 qualifies and one requiring 2.6 does not.
            var version2Digits = new Version(version.Major, version.Minor);

            foreach (var type in vmAssembly.GetTypes())
            {
                var versioningAttributes = (type.GetCustomAttributes(typeof(VersioningAttribute), true));
                if (versioningAttributes.Any())
                {
                    // Only the first VersioningAttribute on a type is considered.
                    var attResult = versioningAttributes[0];
                    if (attResult is VersioningAttribute attDtl)
                    {
                        if (attDtl.SupportedVersion <= version2Digits)
                        {
                            // Competing entries are those that VersioningAttribute.Equals treats
                            // as the same. The one with the higher supported version wins: with
                            // app 2.5, a type marked 2.4 replaces one marked 2.1. On equal
                            // versions, the entry found first stays.
                            var key = SupportedViewModels.Keys.FirstOrDefault(k =>
                                k.Equals(attDtl));

                            if (key != null)
                            {
                                if (attDtl.SupportedVersion > key.SupportedVersion)
                                {
                                    SupportedViewModels.Remove(key);
                                    SupportedViewModels.Add(attDtl, type);
                                }
                            }
                            else
                            {
                                SupportedViewModels.Add(attDtl, type);
                            }
                        }
                    }
                }
            }
        }

        public static Type GetType(ViewModelType viewModelType)
        {
            // Returns the first entry whose ViewModelType matches. When none matches, the default
            // pair gives null.
            return SupportedViewModels?.FirstOrDefault(k => k.Key.ViewModelType == viewModelType).Value;
        }
    }
}

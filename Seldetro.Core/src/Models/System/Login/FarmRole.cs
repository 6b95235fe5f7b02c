/*
 * Farm user roles numbered implicitly in the order listed, Null being zero and the default;
 * inserting or reordering members shifts every later value.
 */
using System.ComponentModel;

namespace Seldetro.Core.Models.System.Login
{
    [DefaultValue(Null)]
    public enum FarmRole
    {
        Null,

        ExternalUser,

        Farmer,

        FarmManager,

        Thirdparty,

        Trial,

        Admin,

        SystemUser,

        SupportUser,

        SuperUser,

        HerdCoordinator,

        NutritionAdvisor,

        Owner
    }
}

using Rallatro.Administration;
using System;

namespace Rallatro
{
    /// <summary>
    /// Требуемые права при расширении API - РАЗДЕЛ 2 / 6 (изменение класса с новыми правилами)
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Field)]
    public class AnyPermissionClaimAttribute : PermissionClaimAttribute
    {
        /// <summary>
        /// Same as the base constructor with the mode fixed to Any; called with no arguments it
        /// stores an empty list.
        /// </summary>
        public AnyPermissionClaimAttribute(params AccessRight[] accessRights) : base( PermissionClaimMode.Any, accessRights)
        {
        }
    }
}

/*
 * Declares which access rights a class or field requires, together with a PermissionClaimMode that
 * says how the list is to be matched. The list is kept exactly as passed in and exposed read-only.
 */
using Rallatro.Administration;
using System;
using Rallatro;

namespace Rallatro
{
    /// <summary>
    /// Требуемые права при расширении API - РАЗДЕЛ 1 / 6 (создание класса с описанием правила)
    /// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Field)]
    public class PermissionClaimAttribute : Attribute
    {
        public PermissionClaimMode ClaimMode
        {
            get; private set;
        }

        public AccessRight[] PermissionList
        {
            get; private set;
        }

        public PermissionClaimAttribute(PermissionClaimMode claimMode, params AccessRight[] accessRights)
        {
            ClaimMode = claimMode;
            PermissionList = accessRights;
        }

        /// <summary>
        /// A single right is wrapped in a one-element list with PermissionClaimMode.All, so for one
        /// right the mode does not change the outcome.
        /// </summary>
        public PermissionClaimAttribute(AccessRight accessRight) : this(PermissionClaimMode.All, new[] { accessRight })
        {
        }
    }
}

/*
 * Request and response shapes for account management, each marked with the project's serializable
 * attribute. The full account fetch returns operations, access rights, and permissions in two
 * forms, each split into direct and inherited. The new-account response carries only the object
 * lists, and the limited list returns base account records.
 */
using Rallatro.Utils;

namespace Rallatro.Interop
{
	[Rallatro.Serialization.RallatroSerializable]
	public class AccountGetResponseParameters
	{
		public OperationObject[] Operations;
		public Administration.PermissionInfo[] Permissions;
		public Administration.PermissionInfo[] InheritedPermissions;
		public AccessRightObject[] AccessRights;

		public Administration.PermissionInfoEx[] PermissionsEx;
		public Administration.PermissionInfoEx[] InheritedPermissionsEx;

		public int[] NodeGroupIds;
		
		/// <summary>
		/// Nodes, maps, personal accounts and reports each appear twice, as full objects and as id
		/// arrays. Nothing here links the two arrays, so their lengths and order need not match.
		/// </summary>
		public NodeObject[] NodeList;
		public int[] NodeIds;

		public MapInfoObject[] MapList;
		public int[] MapIds;

		public RoomObject[] PersonalAccountList;
		public int[] PersonalAccountIds;

		public ReportObject[] ReportList;
		public int[] AllowedReportIds;

		public AccountObject[] Accounts;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class AccountNewResponseParameters
	{
		public OperationObject[] Operations;
		public AccessRightObject[] AccessRights;
		public NodeObject[] NodeList;
		public MapInfoObject[] MapList;
		public RoomObject[] PersonalAccountList;
		public ReportObject[] ReportList;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class GetAccountListLimitedResponseParameters
	{
		public AccountBaseObject[] AccountList;
	}
}

/*
 * Plain container with no behaviour that gathers one account's related data into a single object:
 * permissions and inherited permissions, measure points, rooms, nodes, access rights, diagrams,
 * allowed entities, groups, memberships, IP ranges and notification settings.
 */
using Rallatro.Core;
using Rallatro.Communal;
using Rallatro.Models;
using Rallatro.Models.Diagrams;
using Rallatro.Interop;
using MeasurePoint = Rallatro.Core.MeasurePoint;
using Node = Rallatro.Core.Node;
using Room = Rallatro.Communal.Room;

namespace Rallatro.Administration
{
    public class AccountAdditionalInfo
    {
        public PermissionInfoExCollection PermissionsEx;
        public PermissionInfoExCollection InheritedPermissionsEx;
        public MeasurePoint[] MeasurePointList;
        public Room[] RoomList;
        /// <summary>
        /// Holds room identifiers as plain numbers, unlike RoomList, which holds room objects.
        /// </summary>
        public int[] AllowedRooms;
        public Node[] NodeList;
        public AccessRightInfoCollection AccessRights { get; set; }
        public Diagram[] MapList { get; set; }
        public TrusteeAllowedEntities AllowedEntities { get; set; }
        public AccountGroupCollection AccountGroups { get; set; }
        public AccountGroupMembership[] AccountGroupMembership;
        public Models.AccountIpAddress[] IpAddressList;
        public AccountNotificationParameters NotificationParameters { get; set; }
    }
}
